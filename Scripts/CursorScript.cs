/*
 * Hides the system cursor and draws a GUITexture in its place. Each late frame it moves the
 * texture to the mouse in 0..1 viewport units, so (512,384) on 1024x768 gives (0.5,0.5). It shows
 * the pressed texture while the left button is held.
 */
using System;
using UnityEngine;

[Serializable]
public class CursorScript : MonoBehaviour
{
	public Texture2D normal;
	public Texture2D pressed;
	public void Start()
	{
		Screen.showCursor = false;
	}
	public void LateUpdate()
	{
		transform.position = new Vector3(Input.mousePosition.x / Camera.main.pixelWidth, Input.mousePosition.y / Camera.main.pixelHeight, 0);
		if (Input.GetMouseButton(0))
		{
			guiTexture.texture = pressed;
		}
		else
		{
			guiTexture.texture = normal;
		}
	}
}
