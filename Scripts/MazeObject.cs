/*
 * Each late frame, uses queue 2000 when CheckOcclusion finds something in front, otherwise 3010,
 * as the enemies do.
 */
using System;
using UnityEngine;

[Serializable]
public class MazeObject : MonoBehaviour
{
	public void LateUpdate()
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
}
