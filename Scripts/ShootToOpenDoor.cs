/*
 * A trigger that sends Open to the linked door when a Bullet- or Player-tagged object enters;
 * DoorScript and TrapDoorScript both handle that message.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShootToOpenDoor : MonoBehaviour
{
	public GameObject door;
	
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Player")
		{
			door.SendMessage("Open");
		}
	}
	public void Main()
	{
	}
}
