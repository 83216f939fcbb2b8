/*
 * Runs a three-entry menu from parallel GUITexture arrays: items holds each entry's normal look,
 * and items2 holds its highlighted look at the same index. Each frame every entry is reset to
 * normal. The entry under the mouse is swapped to highlighted, and a left click on it runs start,
 * credits or quit by its index.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class IntroUI : MonoBehaviour
{
	public GUITexture[] items;
	public GUITexture[] items2;
	public int oldQ;
	public IntroUI()
	{
		oldQ = -1;
	}
	public void Update()
	{
		int q = 0;
		foreach (GUITexture item in items)
		{
			item.active = true;
			// items2 must be at least as long as items, since q indexes both.
			items2[RuntimeServices.NormalizeArrayIndex(
					items2,
					q)].active = false;
			if (item.HitTest(Input.mousePosition))
			{
				// oldQ starts at -1, so the first hover plays the sound. It is not reset when the
				// mouse leaves, so returning to the same entry stays silent.
				if (q != oldQ)
				{
					audio.PlayOneShot(audio.clip);
				}
				oldQ = q;
				item.active = false;
				items2[RuntimeServices.NormalizeArrayIndex(
						items2,
						q)].active = true;
				if (Input.GetMouseButtonDown(0))
				{
					switch (q)
					{
						case 0:
						{
							DoStart();
							break;
						}
						case 1:
						{
							DoCredits();
							break;
						}
						case 2:
						{
							DoQuit();
							break;
						}
					}
				}
			}
			q++;
		}
	}
	public void DoStart()
	{
		// Start and credits are the next one and two build indices after this scene.
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	public void DoCredits()
	{
		Application.LoadLevel(Application.loadedLevel + 2);
	}
	public void DoQuit()
	{
		Application.Quit();
	}
}
