/*
 * Player-placed bomb that arms after half a second, detonates when an enemy touches it, and
 * otherwise expires 30 seconds after arming. The explosion damages every enemy and breaks every
 * box inside bombRadius, then deactivates the bomb and plays the explosion effect. Touching an
 * enemy that carries WebnetBossAI does not set it off.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	public int damage;
	public float bombRadius;
	public Sprite playerBomb;
	private float damageRatio;
	private bool activated;
	
	void OnEnable(){
		gameObject.GetComponent<SpriteRenderer>().sprite = playerBomb;
		activated = false;
		Invoke("Activate", 0.5f);
	}
	
	void Activate(){
		activated = true;
		Invoke("EndTimeLimit", 30.0f);
	}
	
	void OnTriggerStay2D(Collider2D hit){
		// Only contact sets off the blast, but the blast then reaches everything in the circle,
		// including enemies that are not touching the bomb.
		if(hit.gameObject.tag.Equals("Enemy") && activated == true && hit.gameObject.GetComponent<WebnetBossAI>() == null){
			foreach(Collider2D collider in Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), bombRadius)){
				if (collider.tag == "Enemy"){
					// Integer damage is multiplied by the float ratio and roll, so damage 20 with
					// ratio 1 lands between 14 and 26.
					collider.gameObject.GetComponent<BasicEnemy>().TakeDamage(damage * damageRatio * Random.Range(0.7f, 1.3f));
				}
				if (collider.tag == "Box"){
					GameObject.Destroy(collider.gameObject);
					WallArrayMaker.current.BreakBox(Mathf.RoundToInt(collider.gameObject.transform.position.x), Mathf.RoundToInt(collider.gameObject.transform.position.y));
					SoundEffects.current.breakBox.Play();
					GameObject tempEffect = EffectsPool.current.GetPooledObject();
					tempEffect.SetActive(true);
					tempEffect.GetComponent<Animator>().SetTrigger("BoxBreak");
					tempEffect.transform.position = collider.transform.position;
				}
			}
			// Deactivating first stops further trigger calls, and transform.position is still
			// readable for placing the effect.
			gameObject.SetActive(false);
			SoundEffects.current.explosion.Play();
			GameObject tempEffects = EffectsPool.current.GetPooledObject();
			tempEffects.SetActive(true);
			tempEffects.GetComponent<Animator>().SetTrigger("SafeExplosion");
			tempEffects.transform.position = transform.position;
		}
	}
	
	void EndTimeLimit(){
		gameObject.SetActive(false);
	}
	
	public void SetDamageRatio(float damageRatio){
		this.damageRatio = damageRatio;
	}
	
	void OnDisable(){
		// Clears any pending Activate or EndTimeLimit call, so OnEnable restarts both timers when
		// the bomb is reused.
		CancelInvoke();
	}
}
