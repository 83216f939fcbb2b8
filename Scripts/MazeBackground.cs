/*
 * Queue 1000 draws this before every maze and enemy queue (2000 to 3011).
 */
using System;
using UnityEngine;

[Serializable]
public class MazeBackground : MonoBehaviour
{
	public void Start()
	{
		renderer.material.renderQueue = 1000;
	}
}
