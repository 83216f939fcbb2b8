/*
 * A collectible that bobs 3 units around its start height. When a Player or Follower tag enters
 * its trigger, it adds its id to GameManager.partsCollected and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class PartScript : MonoBehaviour
{
	public int id;
	private float positionY;
	public PartScript()
	{
		id = 0;
	}
	public void Start()
	{
		positionY = transform.position.y;
	}
	public void Update()
	{
		Vector3 newPosition = transform.position;
		newPosition.y = positionY + 3 * Mathf.Sin(Time.time * 1.5f);
		transform.position = newPosition;
	}
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Follower")
		{
			// GameManager reads the total as bits, so an id of 4 lights wolfParts[2].
			GameManager.instance.partsCollected += id;
			Destroy(gameObject);
		}
	}
}
