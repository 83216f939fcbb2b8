/*
 * Chases the follower with physics forces, or the player when the player is more than 300 units
 * nearer. Within 70 units it charges for 150 physics steps. Update switches the render queue
 * between 2000 and 3010 by GameManager.CheckOcclusion.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyChargerScript : MonoBehaviour
{
	/// <summary>
	/// charge counts the physics steps left in a charge; chargeDir points from target to enemy, so
	/// forces use its negation.
	/// </summary>
	private int charge;
	private Vector3 chargeDir;
	public EnemyChargerScript()
	{
		charge = 0;
		chargeDir = Vector3.zero;
	}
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
		Vector3 targetToFollower;
		Vector3 targetToPlayer;
		if (charge > 0)
		{
			charge = charge - 1;
			rigidbody.AddForce(-chargeDir * 30.0f);
			if (rigidbody.velocity.magnitude > 50)
			{
				// Drag is not reset during a charge, so each step above speed 50 adds 1 until the
				// charge ends.
				rigidbody.drag = rigidbody.drag + 1;
			}
		}
		else
		{
			targetToFollower = transform.position - GameManager.instance.follower.transform.position;
			targetToPlayer = transform.position - GameManager.instance.player.transform.position;
			targetToFollower.y = 0;
			targetToPlayer.y = 0;
			// For example, a follower 500 away and a player 150 away makes the player the target,
			// since 150 + 300 < 500.
			if (targetToPlayer.magnitude + 300 < targetToFollower.magnitude)
			{
				targetToFollower = targetToPlayer;
			}
			rigidbody.drag = 0;
			// Within 70 units it commits to a charge along the last offset.
			if (targetToFollower.magnitude < 70)
			{
				charge = 150;
				chargeDir = Vector3.Normalize(targetToFollower);
			}
			else
			{

				if (targetToFollower.magnitude < 300)
				{
					targetToFollower = Vector3.Normalize(targetToFollower);
					rigidbody.AddForce(-targetToFollower * 10.0f);
				}
				else
				{
					rigidbody.drag = rigidbody.drag + 0.5f;
				}
				// A dot below 0.7 means velocity is more than about 45.6 degrees off the heading
				// to the target. A zero velocity normalizes to zero, gives a dot of 0 and adds
				// drag too.
				if (Vector3.Dot(-targetToFollower, Vector3.Normalize(rigidbody.velocity)) < 0.7f)
				{
					rigidbody.drag = rigidbody.drag + 1;
				}
				if (rigidbody.velocity.magnitude > 10)
				{
					rigidbody.drag = rigidbody.drag + 0.5f;
				}
			}
		}
	}
}
