using System;
using UnityEngine;

[Serializable]
public class HealthScript : MonoBehaviour {
	float positionY;
	
	// Use this for initialization
	public void Start () {
	    positionY = transform.position.y;
	}
	
	// Update is called once per frame
	public void Update () {
	   // Swings 5 units around the start height, faster and wider than the ammo pickup.
	   var newY = positionY + 5 * Mathf.Sin(Time.time*1.5f);
	   var position = transform.position;
	   position.y = newY;
	   transform.position = position;
	}
	
	public void OnTriggerEnter(Collider other) {
		// Both player and follower can take health; whichever touches first uses it up.
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Follower") {
			other.gameObject.SendMessage("Heal");//the player has gotten some health!
			Destroy(gameObject);//get rid of the health pickup
		}
	}
}
