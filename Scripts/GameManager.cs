/*
 * Acts as a per-scene singleton through GameManager.instance, giving other scripts the player, the
 * follower, effect prefabs and HUD textures. CheckOcclusion casts short rays toward -z, the camera
 * side, to find geometry in front of an object. Update lights one HUD piece per set bit of
 * partsCollected and loads scene 3 once all six bits are set.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
	public GameObject player;
	public GameObject follower;
	public TerrainCollider walls;
	public GameObject bullet;
	public GameObject superBullet;
	public int cursorType;
	public int cursorState;
	public Camera cursorCamera;
	public int partsCollected;
	public GameObject enemyDeathFX;
	public GameObject enemyDeathFX2;
	public GUITexture playerHealth;
	public GUITexture followerHealth;
	public GUITexture[] wolfParts;
	/// <summary>
	/// Set in Awake; a later manager destroys its own GameObject, so the first one stays.
	/// </summary>
	public static GameManager instance;
	private Ray[] visRay;
	
	public GameManager()
	{
		cursorType = 0;
		cursorState = 0;
		partsCollected = 0;
		visRay = new Ray[5];
		visRay[0] = new Ray();
		visRay[1] = new Ray();
		visRay[2] = new Ray();
		visRay[3] = new Ray();
		visRay[4] = new Ray();
	}
	public void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}
	/// <summary>
	/// Returns false for objects without a Renderer. Otherwise it casts from the center and from
	/// two front corners, offset by 0.65 of the x extent and the full z extent, each reaching the y
	/// extent. For extents (10,10,8), the corners are center - (6.5,0,8) and center - (-6.5,0,8),
	/// and the rays are 10 long. Any hit returns true.
	/// </summary>
	public bool CheckOcclusion(GameObject go)
	{
		if (!(go.GetComponent(typeof(Renderer))))
		{
			return false;
		}
		visRay[0].origin = go.transform.position;
		visRay[0].direction = new Vector3(0, 0, -1);
		visRay[1].origin = go.transform.position - new Vector3(go.renderer.bounds.extents.x * 0.65f, 0, go.renderer.bounds.extents.z);
		visRay[1].direction = new Vector3(0, 0, -1);
		visRay[2].origin = go.transform.position - new Vector3(-go.renderer.bounds.extents.x * 0.65f, 0, go.renderer.bounds.extents.z);
		visRay[2].direction = new Vector3(0, 0, -1);
		RaycastHit hit = new RaycastHit();
		for (int i = 0; i < 3; i++)
		{
			if (Physics.Raycast(visRay[i], out hit, go.renderer.bounds.extents.y))
			{
				return true;
			}
		}
		return false;
	}
	public void Update()
	{
		// PartScript adds its id here, so ids 1, 2, 4, 8, 16 and 32 each light one slot and 63
		// means all six. Pieces are only switched on, never off.
		if ((partsCollected & 1) > 0)
		{
			wolfParts[0].active = true;
		}
		if ((partsCollected & 2) > 0)
		{
			wolfParts[1].active = true;
		}
		if ((partsCollected & 4) > 0)
		{
			wolfParts[2].active = true;
		}
		if ((partsCollected & 8) > 0)
		{
			wolfParts[3].active = true;
		}
		if ((partsCollected & 16) > 0)
		{
			wolfParts[4].active = true;
		}
		if ((partsCollected & 32) > 0)
		{
			wolfParts[5].active = true;
		}
		if (partsCollected == 63)
		{
			Application.LoadLevel(3);
		}
	}
}
