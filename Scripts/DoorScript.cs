/*
 * Once Open is called, for example through ShootToOpenDoor's SendMessage, the door sinks 0.5 units
 * every physics step. It stops once y is no longer above -50, and nothing raises it again.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorScript : MonoBehaviour
{
	public bool opening;
	public DoorScript()
	{
		opening = false;
	}
	public void FixedUpdate()
	{
		if (!(opening))
		{
			return;
		}
		if (transform.position.y > -50)
		{
			Vector3 newPosition = transform.position;
			newPosition.y = transform.position.y - 0.5f;
			transform.position = newPosition;
		}
	}
	public void Open()
	{
		opening = true;
	}
}
