/*
 * A trap door that moves between two heights 30 units apart. Start closes it and Open raises it.
 * While deadly is set, anything except the Follower that enters its trigger is sent Kill.
 */
using System;
using UnityEngine;

[Serializable]
public class TrapDoorScript : MonoBehaviour
{
	public int state;
	public bool deadly;
	public TrapDoorScript()
	{
		// State -1 matches neither branch, so Start's Close lowers the door 30 below where it was
		// placed, and Open later returns it there.
		state = -1;
		deadly = true;
	}
	public void Start()
	{
		Close();
	}
	public void OnTriggerEnter(Collider other)
	{
		if (deadly && other.gameObject.tag != "Follower")
		{
			other.gameObject.SendMessage("Kill");
		}
	}
	public void Open()
	{
		// The state guard makes repeated Open or Close calls move the door only once.
		if (state != 1)
		{
			Vector3 newPosition = transform.position;
			newPosition.y = transform.position.y + 30;
			transform.position = newPosition;
		}
		state = 1;
	}
	public void Close()
	{
		if (state != 0)
		{
			Vector3 newPosition = transform.position;
			newPosition.y = transform.position.y - 30;
			transform.position = newPosition;
		}
		state = 0;
	}
}
