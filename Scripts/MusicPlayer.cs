/*
 * Keeps the music object alive across scene loads. When scene 2 loads, it fades the volume
 * linearly from 1 to 0 over two seconds, for example 0.5 at one second left, then destroys the
 * object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
	public void Awake()
	{
		DontDestroyOnLoad(this);
	}
	public void OnLevelWasLoaded(int level)
	{
		if (level == 2)
		{
			StartCoroutine_Auto(Fadeout());
		}
	}
	private IEnumerator Fadeout()
	{
		float f = 2;
		while (f > 0)
		{
			audio.volume = f / 2;
			f -= Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
		yield break;
	}
}
