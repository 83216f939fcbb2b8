using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FollowerScript : MonoBehaviour {
	float positionY;

	public void Start () {
	    positionY = transform.position.y;
	}

	// Update is called once per frame
	public void Update () {
		// Each child is turned and bobbed on its own, while the parent rigidbody does the moving.
		foreach (Transform body in transform) {
	    	// Calculate target position
			if (rigidbody.velocity.magnitude < 0.3f) {
			   // The target keeps the child's own height so LookAt only turns it around the
			   // vertical axis.
			   var target = GameManager.instance.player.transform.position;
			   target.y = body.transform.position.y;
			   if (target.magnitude > 1)
			       body.transform.LookAt(target, Vector3.up); // swill at player
			} else {
			   var nextPosition = transform.position + rigidbody.velocity;
			   nextPosition.y = body.transform.position.y;
			   if (nextPosition.magnitude > 1)
			       body.transform.LookAt(nextPosition, Vector3.up); // swill at next predicted position
			}
			// updat vest buddle bobing
			float newY = positionY + 3 * Mathf.Sin(Time.time*3);
			var position = body.position;
			position.y = newY;
			body.position = position;	
		}
	}

	// FixedUpdate is called once per physics step
	public void FixedUpdate () {
	   // Points from player to follower, so forces use -dir to pull toward the player.
	   var dir = transform.position - GameManager.instance.player.transform.position;
	   dir.y = 0;//don't want to influence it in y direction
	   // Drag is reset every step and then built up by the checks below.
	   rigidbody.drag = 0;
	   // Past 55 units the follower is pulled in; inside 55 it only slows down.
	   if (dir.magnitude > 65) { // too far, accelerate towwards player
			dir = Vector3.Normalize(dir);
	    	rigidbody.AddForce(-dir*120);
		} else if (dir.magnitude > 55) {
			dir = Vector3.Normalize(dir);
	    	rigidbody.AddForce(-dir*150);
		} else {
			rigidbody.drag = rigidbody.drag + 0.5f;
		}
		// Extra drag when it moves away from the player; a zero velocity normalizes to zero,
		// giving 0 and no extra drag.
		if (Vector3.Dot(-dir, Vector3.Normalize(rigidbody.velocity)) < -0.1f)
		    rigidbody.drag = rigidbody.drag + 1f;
		if (rigidbody.velocity.magnitude > 100)
		    rigidbody.drag = rigidbody.drag + 0.5f;
	}

}
