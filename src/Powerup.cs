/*
 * A pickup that, when the Player-tagged object touches it, grants discs, energy or money according
 * to its type string. It then destroys itself and plays a sound and a collect effect that follows
 * the player.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

	public string type;
	public int minAdd;
	public int maxAdd;

	void OnTriggerEnter2D(Collider2D hit) {
		if(hit.gameObject.tag.Equals("Player")) {
			if(type.EndsWith("Discs")) {
				// Integer Random.Range excludes maxAdd, so the amount runs from minAdd to maxAdd -
				// 1.
				hit.gameObject.GetComponent<PlayerShoot>().AddDiscs(type, Random.Range(minAdd, maxAdd));
			}
			
			if(type.Equals("Health")) {
				// Health is given as negative damage, which heals unscaled and is capped at max
				// energy.
				hit.gameObject.GetComponent<PlayerStats>().TakeDamage(-Random.Range(minAdd, maxAdd), false);
			}
			
			if(type.Equals("Money")) {
				hit.gameObject.GetComponent<PlayerStats>().AddMoney(Random.Range(minAdd, maxAdd));
			}

			Destroy(gameObject);

			SoundEffects.current.powerUp.Play();

			GameObject effect = EffectsPool.current.GetPooledObject();
			effect.SetActive(true);
			effect.GetComponent<Animator>().SetTrigger("CollectPowerUp");
			effect.GetComponent<EffectControl>().guide = hit.gameObject;
		}
	}
}
