/*
 * Gives an object 3 energy; the third Hit calls Kill. Kill spawns a death effect chosen by
 * collider size and destroys the object. TrapDoorScript sends Kill directly.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LifeSupport : MonoBehaviour
{
	public int energy;
	public LifeSupport()
	{
		energy = 3;
	}
	public void Hit()
	{
		energy--;
		if (!(energy > 0))
		{
			Kill();
		}
	}
	public void Kill()
	{
		// The bounds, extents and magnitude properties are read by name at runtime. A 30-unit cube
		// has extents 15 each, magnitude about 26, above 20, so it gets enemyDeathFX2.
		if (RuntimeServices.ToBool(
				RuntimeServices.InvokeBinaryOperator(
					"op_GreaterThan",
					RuntimeServices.GetProperty(
						RuntimeServices.GetProperty(
							RuntimeServices.GetProperty(
								collider,
								"bounds"),
							"extents"),
						"magnitude"),
					20)))
		{
			Instantiate(
				GameManager.instance.enemyDeathFX2,
				transform.position,
				transform.rotation);
		}
		else
		{
			Instantiate(GameManager.instance.enemyDeathFX, transform.position, transform.rotation);
		}
		Destroy(gameObject);
	}
}
