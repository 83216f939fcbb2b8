/*
 * Moves a boss by physics forces. Between 30 and 200 units from the follower, it is drawn toward
 * the follower and pushed sideways to circle it, while distance from its starting point weakens
 * the pull. Otherwise it drifts back to that starting point. Each frame its children bob on a sine
 * wave and turn toward the follower or along their motion.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemyBossScript : MonoBehaviour
{
	/// <summary>
	/// Captured in Start; FixedUpdate measures drift from this point on the ground plane.
	/// </summary>
	private Vector3 lair;
	public void Start()
	{
		lair = transform.position;
	}
	public void Update()
	{
		// Queue 3011 draws it right after the 3010 used by visible enemies and maze objects.
		renderer.material.renderQueue = 3000 + 11;
		System.Collections.IEnumerator children;
		children = UnityRuntimeServices.GetEnumerator(transform);
		while (children.MoveNext())
		{
			Transform child = (Transform) RuntimeServices.Coerce(children.Current, typeof(Transform));
			Vector3 target = GameManager.instance.follower.transform.position;
			// When nearly still, children face the follower, with the target's height set to each
			// child's own so they turn only around y. Otherwise they look one second of velocity
			// ahead.
			if (rigidbody.velocity.magnitude < 0.3f)
			{
				target.y = child.transform.position.y;
				UnityRuntimeServices.Update(children, child);
				child.transform.LookAt(target, Vector3.up);
				UnityRuntimeServices.Update(children, child);
			}
			else
			{
				target = child.transform.position + rigidbody.velocity;
				UnityRuntimeServices.Update(children, child);
				target.y = child.transform.position.y;
				UnityRuntimeServices.Update(children, child);
				child.transform.LookAt(target, Vector3.up);
				UnityRuntimeServices.Update(children, child);
			}
			Vector3 newPosition = child.position;
			// This sets world y outright rather than adding to it: children swing between -7 and 7
			// with a period of 2π/1.5, about 4.2 seconds.
			newPosition.y = 7 * Mathf.Sin(Time.time * 1.5f);
			child.position = newPosition;
			UnityRuntimeServices.Update(children, child);
		}
	}
	public void FixedUpdate()
	{
		Vector3 targetToFollower = transform.position - GameManager.instance.follower.transform.position;
		targetToFollower.y = 0;
		Vector3 lairDistance = transform.position - lair;
		lairDistance.y = 0;
		float f = default(float);
		// Drag is zeroed each step so the increments below apply to this step only.
		rigidbody.drag = 0;
		if (targetToFollower.magnitude < 200 && targetToFollower.magnitude > 30)
		{
			// The pull toward the follower weakens with distance from the lair: 150 away gives f =
			// 5, and 300 or more gives 0. The sideways force (z, 0, -x) is perpendicular to the
			// flat offset, so the boss circles.
			f = Mathf.Clamp(10 - lairDistance.magnitude / 30, 0, 10);
			targetToFollower = Vector3.Normalize(targetToFollower);
			rigidbody.AddForce(-targetToFollower * f);
			rigidbody.AddForce(new Vector3(targetToFollower.z, 0, -targetToFollower.x) * 10.0f);
		}
		else
		{
			// Outside the band it is pulled home with force up to 10; within 1 unit it brakes with
			// drag instead.
			f = Mathf.Clamp(lairDistance.magnitude, 0, 10);
			if (f > 1)
			{
				lairDistance = Vector3.Normalize(lairDistance);
				rigidbody.AddForce(-lairDistance * f);
			}
			else
			{
				rigidbody.drag = rigidbody.drag + 0.5f;
			}
		}
		// Above speed 30, extra drag caps its speed.
		if (rigidbody.velocity.magnitude > 30)
		{
			rigidbody.drag = rigidbody.drag + 0.5f;
		}
	}
}
