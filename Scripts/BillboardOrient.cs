/*
 * Each late frame, copies the main camera's rotation onto this object so it faces the view.
 */
using System;
using UnityEngine;

[Serializable]
public class BillboardOrient : MonoBehaviour
{
	public void LateUpdate()
	{
		transform.rotation = Camera.main.transform.rotation;
	}
}
