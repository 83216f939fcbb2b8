/*
 * When its collider is clicked, sends the method named in functor to the main camera, such as
 * IntroUI's DoStart.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IntroMenuItem : MonoBehaviour
{
	public string functor;
	public IntroMenuItem()
	{
		functor = string.Empty;
	}
	public void OnMouseDown()
	{
		Camera.main.SendMessage(functor);
	}
}
