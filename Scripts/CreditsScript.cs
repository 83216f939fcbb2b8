/*
 * On a click, space or escape, loads the scene two indices below the current one, undoing
 * IntroUI.DoCredits' +2.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CreditsScript : MonoBehaviour
{
	public void Update()
	{
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("space") || Input.GetKeyDown("escape"))
		{
			Application.LoadLevel(Application.loadedLevel - 2);
		}
	}
}
