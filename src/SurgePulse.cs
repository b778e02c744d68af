using UnityEngine;

/// <summary>
/// Damaging area for a SurgeAI. While the player stays inside, it damages them, knocks them away
/// from the pulse centre, tells the surge it landed a hit and plays a shock effect. SetDamage and
/// SetSurge must be called before any contact.
/// </summary>
public class SurgePulse : MonoBehaviour {

	private float damage;
	private GameObject surge;
	
	void OnTriggerStay2D(Collider2D hit){
		if (hit.gameObject.tag == "Player" && enabled == true){
			// This runs on every physics step the player overlaps, so damage repeats until the
			// push moves them out.
			hit.gameObject.GetComponent<PlayerStats>().TakeDamage(damage * Random.Range(0.7f, 1.3f), false);
			Rigidbody2D playerRigidBody = hit.gameObject.rigidbody2D;
			// Points from the pulse to the player; once normalised it gives the same 1500-unit
			// push whatever the distance.
			Vector2 away = new Vector2(hit.gameObject.transform.position.x - transform.position.x, hit.gameObject.transform.position.y - transform.position.y);
			playerRigidBody.AddForce(away.normalized * 1500);
			surge.GetComponent<SurgeAI>().HitPlayer();
			SoundEffects.current.shock.Play();
			GameObject tempEffect = EffectsPool.current.GetPooledObject();
			tempEffect.SetActive(true);
			tempEffect.GetComponent<Animator>().SetTrigger("Shock");
			tempEffect.transform.position = (transform.position + hit.transform.position) * 0.5f;
		}
	}
	
	public void SetDamage(float damage){
		this.damage = damage;
	}
	
	public void SetSurge(GameObject surge){
		this.surge = surge;
	}
}
