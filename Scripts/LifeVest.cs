/*
 * Keeps health for whatever object it sits on and, for objects tagged Player or Follower, resizes
 * the matching shared health bar held by GameManager every frame. Enemy contacts lower health,
 * followed by a grace period counted down in FixedUpdate; Heal raises it, and reaching zero calls
 * Kill, which loads another scene.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class LifeVest : MonoBehaviour {
	public int health = 5;
	/// <summary>
	/// Physics steps left during which enemy contacts deal no damage; set to 20 after each hit.
	/// </summary>
	int noDamageForSomeTime = 0;
	
	// FixedUpdate is called once per physics step
	public void FixedUpdate () {
		if (noDamageForSomeTime > 0) noDamageForSomeTime -= 1;
	}
	
	public void Update() {
		// The bar widens as health falls: a player at 5 gets width 0, and at 1 gets 0.25. Any
		// health outside the listed cases, such as a player above 5, leaves the bar unchanged.
		if (this.gameObject.tag == "Player") {
			if (health == 1) {
				SetPositionX(GameManager.instance.playerHealth.transform, 0.22f);
				SetScaleX(GameManager.instance.playerHealth.transform, 0.25f);
			} else if (health == 2) {
				SetPositionX(GameManager.instance.playerHealth.transform, 0.19f);
				SetScaleX(GameManager.instance.playerHealth.transform, 0.2f);
			} else if(health == 3) {
				SetPositionX(GameManager.instance.playerHealth.transform, 0.15f);
				SetScaleX(GameManager.instance.playerHealth.transform, 0.12f);
			} else if(health == 4) {
				SetPositionX(GameManager.instance.playerHealth.transform, 0.14f);
				SetScaleX(GameManager.instance.playerHealth.transform, 0.07f);
			} else if(health == 5) {
				SetPositionX(GameManager.instance.playerHealth.transform, 0f);
				SetScaleX(GameManager.instance.playerHealth.transform, 0f);
			}
		} else if (this.gameObject.tag == "Follower") {
			if (health == 1) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0.23f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0.24f);
			} else if (health == 2) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0.21f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0.21f);
			} else if(health == 3) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0.18f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0.17f);
			} else if(health == 4) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0.17f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0.12f);
			} else if(health == 5) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0.15f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0.09f);
			} else if(health == 6) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0.125f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0.04f);
			} else if(health == 7) {
				SetPositionX(GameManager.instance.followerHealth.transform, 0f);
				SetScaleX(GameManager.instance.followerHealth.transform, 0f);
			}
		}
	}
	
	void SetPositionX(Transform bar, float x) {
		var position = bar.position;
		position.x = x;
		bar.position = position;
	}
	
	void SetScaleX(Transform bar, float x) {
		var scale = bar.localScale;
		scale.x = x;
		bar.localScale = scale;
	}
	
	public void OnCollisionExit(Collision collision) {
		// Damage is applied when the enemy contact ends, not when it begins.
		if (RuntimeServices.EqualityOperator(collision.gameObject.tag, "Enemy")) { // take damage from enemies
			// A second contact ending within the grace period is ignored entirely.
			if (noDamageForSomeTime > 0) return;
			health -= 1;
			noDamageForSomeTime = 20;
			if (health <= 0) {
				Kill();
			}
        }
	}
	
	public void Heal() {
		// There is no upper cap, so a player at 4 rises to 7, a value no player branch in Update
		// handles.
		health += 3;
	}
	
	public void Kill() {
        Debug.Log("Player died");
		// Loads the scene at build index 4.
		Application.LoadLevel(4);
    }
}
