/*
 * Keeps the enemy in a ring around the follower. Beyond 200 units it pushes inward with force 50,
 * inside 100 it pushes outward with 75, and in between it brakes with drag 0.5. The render queue
 * follows CheckOcclusion.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpyScript : MonoBehaviour
{
	public void Update()
	{
		if (GameManager.instance.CheckOcclusion(gameObject))
		{
			renderer.material.renderQueue = 2000;
		}
		else
		{
			renderer.material.renderQueue = 3000 + 10;
		}
	}
	public void FixedUpdate()
	{
		Vector3 targetToFollower = transform.position - GameManager.instance.follower.transform.position;
		targetToFollower.y = 0;
		rigidbody.drag = 0;
		if (targetToFollower.magnitude > 200)
		{
			targetToFollower = Vector3.Normalize(targetToFollower);
			rigidbody.AddForce(-targetToFollower * 50.0f);
		}
		else
		{
			if (targetToFollower.magnitude < 100)
			{
				targetToFollower = Vector3.Normalize(targetToFollower);
				rigidbody.AddForce(targetToFollower * 75.0f);
			}
			else
			{
				rigidbody.drag = rigidbody.drag + 0.5f;
			}
		}
		// Above speed 50, each step adds 0.5 drag on top of any set above.
		if (rigidbody.velocity.magnitude > 50)
		{
			rigidbody.drag = rigidbody.drag + 0.5f;
		}
	}
}
