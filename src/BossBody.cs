/*
 * Keeps a boss body part at zero rotation and forwards its collisions to the WebnetBossAI on
 * bossCenter.
 */
using UnityEngine;

public class BossBody : MonoBehaviour {

	public GameObject bossCenter;

	void Update () {
		transform.eulerAngles = Vector3.zero;
	}
	
	void OnCollisionStay2D(Collision2D hit){
		bossCenter.GetComponent<WebnetBossAI>().HitObject(hit);
	}
}
