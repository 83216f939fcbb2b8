using System;
using UnityEngine;

[Serializable]
public class AmmoScript : MonoBehaviour {
	float positionY;
	
	// Use this for initialization
	public void Start () {
	    // The start height is stored once so the bobbing swings around it instead of drifting.
	    positionY = transform.position.y;
	}
	
	// Update is called once per frame
	public void Update () {
	   // Swings 3 units above and below the start height, one cycle about every 12.6 seconds.
	   var newY = positionY + 3 * Mathf.Sin(Time.time*0.5f);
	   var position = transform.position;
	   position.y = newY;
	   transform.position = position;
	}
	
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			other.gameObject.SendMessage("Ammo");//the player has gotten some ammo!
			Destroy(gameObject);//get rid of the ammo pickup
		}
	}
}
