/*
 * Counts a projectile's lifetime down in physics steps, sends "Hit" to enemies it strikes, removes
 * itself on any other contact except followers, and turns its model along its horizontal travel.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class BulletScript : MonoBehaviour {
	public int ttl = 125;
	public int hits = 1;
	
	
	// FixedUpdate is called once per physics step
	public  void FixedUpdate () {
	    // With ttl 125 the bullet is destroyed on the 126th step, when the count reaches -1.
	    this.ttl -= 1;
		if(this.ttl < 0)
			Destroy(gameObject);
	}

	public void OnCollisionEnter(Collision collision)
	{
	    if(RuntimeServices.EqualityOperator(collision.gameObject.tag, "Enemy"))
        {
			for (var i = 0; i < this.hits; i++)
                UnityRuntimeServices.Invoke(collision.gameObject, "SendMessage", new System.Object[] {"Hit"}, typeof(MonoBehaviour));
        }
        else
        {
			// delete bullet if collide of what'ever except followers
			if (RuntimeServices.EqualityOperator(collision.gameObject.tag, "Follower")) return;
			
            Destroy(gameObject);
		}
	}
	
	public void LateUpdate()
	{
       var velocityDir = this.rigidbody.velocity;
	   velocityDir.y = 0;
	   velocityDir = Vector3.Normalize(velocityDir);
	   // Points local forward straight up and passes the flattened velocity as the up hint, so the
	   // model's top faces the direction of travel.
	   this.transform.LookAt(this.transform.position + new Vector3(0,10,0), velocityDir);
	}
}
