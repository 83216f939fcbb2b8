/*
 * Chases the follower, or the player when the player is more than 300 units nearer, with force 30
 * inside 300 units and braking drag beyond. Update sets the render queue by CheckOcclusion and
 * makes each child bob and turn toward the follower or along its motion.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemyZombieScript : MonoBehaviour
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
		System.Collections.IEnumerator children;
		children = UnityRuntimeServices.GetEnumerator(transform);
		while (children.MoveNext())
		{
			Transform child = (Transform) RuntimeServices.Coerce(children.Current, typeof(Transform));
			if (rigidbody.velocity.magnitude < 0.3f)
			{
				// The look target keeps its own height, so children can pitch as well as turn.
				child.transform.LookAt(GameManager.instance.follower.transform.position, Vector3.up);
				UnityRuntimeServices.Update(children, child);
			}
			else
			{
				child.transform.LookAt(transform.position + rigidbody.velocity, Vector3.up);
				UnityRuntimeServices.Update(children, child);
			}
			Vector3 newPosition = child.position;
			// World y is set outright: children swing between -5 and 5 with a period of 2π/3,
			// about 2.1 seconds.
			newPosition.y = 5 * Mathf.Sin(Time.time * 3);
			child.position = newPosition;
			UnityRuntimeServices.Update(children, child);
		}
	}
	public void FixedUpdate()
	{
		Vector3 targetToFollower = transform.position - GameManager.instance.follower.transform.position;
		Vector3 targetToPlayer = transform.position - GameManager.instance.player.transform.position;
		targetToFollower.y = 0;
		targetToPlayer.y = 0;
		if (targetToPlayer.magnitude + 300 < targetToFollower.magnitude)
		{
			targetToFollower = targetToPlayer;
		}
		rigidbody.drag = 0;
		// Outside 300 units no force is applied; drag of 0.5 slows the enemy instead.
		if (targetToFollower.magnitude < 300)
		{
			targetToFollower = Vector3.Normalize(targetToFollower);
			rigidbody.AddForce(-targetToFollower * 30.0f);
		}
		else
		{
			rigidbody.drag = rigidbody.drag + 0.5f;
		}
		if (Vector3.Dot(-targetToFollower, Vector3.Normalize(rigidbody.velocity)) < 0.7f)
		{
			rigidbody.drag = rigidbody.drag + 1;
		}
		// Above speed 30 extra drag caps the chase.
		if (rigidbody.velocity.magnitude > 30)
		{
			rigidbody.drag = rigidbody.drag + 0.5f;
		}
	}
}
