using System;
using UnityEngine;

[Serializable]
public class PlayerScript : MonoBehaviour {
	public int superBullets = 0;

	public Vector3 dbg;
	
	// Update is called once per frame
	public void Update () {
		if (Input.GetKeyDown("space")) {
			var objectPos = Camera.main.WorldToScreenPoint(transform.position);
			var dir = Input.mousePosition - objectPos;
			// Screen y becomes world z, since the game plays on the flat x-z plane.
			dir.z = dir.y;
			dir.y = 0;
			GameObject bullet = null;
			if (this.superBullets > 0) {
				this.superBullets -= 1;
				bullet =  (GameObject) Instantiate(GameManager.instance.superBullet, transform.position, transform.rotation);
				// The bullet spawns inside the player, so it must not collide with the player.
				Physics.IgnoreCollision(bullet.collider, collider);
		 	    bullet.rigidbody.velocity = Vector3.Normalize(dir)*150;
			} else {
				audio.PlayOneShot(audio.clip);//make a sound when the player shoots, uses the clip on the audiosource
				bullet =  (GameObject) Instantiate(GameManager.instance.bullet, transform.position, transform.rotation);
				Physics.IgnoreCollision(bullet.collider, collider);
		 	    // Super bullets fly at 150, normal bullets at 100; a click right on the player
		 	    // gives a zero direction and a still bullet.
		 	    bullet.rigidbody.velocity = Vector3.Normalize(dir)*100;
			}
			
		}
		
		// Uses a lower render queue when occluded and a transparent-range queue otherwise.
		if (GameManager.instance.CheckOcclusion(gameObject))
				renderer.material.renderQueue = 2000;
		else 
				renderer.material.renderQueue = 3000+10;

		
	}

	public void FixedUpdate() {
		var dir = Vector3.zero;
		
		//with these if frames the player will look at the mouse position, but still with that drag
		if (Input.GetMouseButton(0)) {//if the left mouse button is being pressed
			//calculates the position of the object on screen
			var objectPos = Camera.main.WorldToScreenPoint(transform.position);
			//minusing one world position by another to get a width
			dir = Input.mousePosition - objectPos;//difference between out player and mouse position
			// The mouse vector is in pixels, but it is normalized below, so only its direction
			// matters.
			dir.z = dir.y;
			dir.y = 0;
		}
		
		//if we press the key
		if (Input.GetKey("up")) dir.z += 1;
		if (Input.GetKey("down")) dir.z += -1;
		// Left and right set x outright instead of adding, unlike up and down.
		if (Input.GetKey("left")) dir.x = -1;//move right to right and left to left
		if (Input.GetKey("right")) dir.x = 1;

		if (dir.magnitude > 0.01f) {
			dir = Vector3.Normalize(dir); // normalize direction vector
			// Above 90 speed, drag caps speeding up while the force is still applied.
			if (rigidbody.velocity.magnitude > 90)
			    rigidbody.drag = 1; // don't accel after a while
			else
			    rigidbody.drag = 0;
			// Heavy drag when steering against the current motion, for a quick turn.
			if (Vector3.Dot(dir, Vector3.Normalize(rigidbody.velocity)) < -0.1f)
			    rigidbody.drag = 5;//abrupt stop
			rigidbody.AddForce(dir*100);
		} else {
			rigidbody.drag = 5;//abrupt stop
		}
		
	}
	
	public void Ammo () {
		// Sets the count to 10 rather than adding, so extra pickups do not stack.
		this.superBullets = 10;
	}
	
	public void OnGUI() {
		GUI.Label(new Rect(10, 10, 100, 20),"vel: " + rigidbody.velocity);
		GUI.Label(new Rect(10, 20, 100, 20),"d: " + dbg);
		GUI.Label(new Rect(10, 30, 100, 20),"dot: " + Vector3.Dot(dbg, Vector3.Normalize(rigidbody.velocity)));
	}
	
}
