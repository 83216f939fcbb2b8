/*
 * Queue 2010 draws after objects CheckOcclusion finds covered (2000) and before uncovered ones
 * (3010).
 */
using System;
using UnityEngine;

[Serializable]
public class MazeForeground : MonoBehaviour
{
	public void Start()
	{
		renderer.material.renderQueue = 2000 + 10;
	}
}
