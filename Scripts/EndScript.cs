/*
 * Any click, space or escape loads build index 0, the first scene.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EndScript : MonoBehaviour
{
	public void Update()
	{
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("space") || Input.GetKeyDown("escape"))
		{
			Application.LoadLevel(0);
		}
	}
}
