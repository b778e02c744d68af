/*
 * Player attack that lives for existTime seconds, breaks boxes it touches, and damages enemies
 * that are not shockwave-immune. Unlike discs it does not end on a hit, so one shockwave can
 * strike several targets.
 */
using UnityEngine;

public class Shockwave : MonoBehaviour {

	public float existTime;
	public float damage;
	private float damageRatio;
	private float elapsedTime;
	
	void OnEnable(){
		elapsedTime = 0.0f;
		// Reset so each activation starts from unit scale.
		transform.localScale = Vector3.one;
		gameObject.GetComponent<Animator>().SetTrigger("Shockwave");
	}
	
	void Update () {
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= existTime){
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D hit){
		if(hit.gameObject.tag.Equals("Box")){
			GameObject.Destroy(hit.gameObject);
			WallArrayMaker.current.BreakBox(Mathf.RoundToInt(hit.gameObject.transform.position.x), Mathf.RoundToInt(hit.gameObject.transform.position.y));
			SoundEffects.current.breakBox.Play();
			GameObject tempEffect = EffectsPool.current.GetPooledObject();
			tempEffect.SetActive(true);
			tempEffect.GetComponent<Animator>().SetTrigger("BoxBreak");
			tempEffect.transform.position = hit.transform.position;
		}
		
		else if(hit.gameObject.tag.Equals("Enemy") && hit.gameObject.GetComponent<BasicEnemy>().GetShockwaveImmune() == false){
			// damageRatio stays zero if SetDamageRatio was never called, which makes this damage
			// zero.
			hit.gameObject.GetComponent<BasicEnemy>().TakeDamage(damage * damageRatio * Random.Range(0.7f, 1.3f));
			hit.gameObject.GetComponent<BasicEnemy>().ShockwaveHit();
		}
	}
	
	public void SetDamageRatio(float damageRatio){
		this.damageRatio = damageRatio;
	}
}
