/*
 * Moves a player projectile forward each frame and resolves its collisions by tag. OnEnable
 * schedules removal after one second, OnTriggerEnter2D hands hits to the overridable HitObject,
 * and Remove spawns a break effect before deactivating the object. Damage to enemies scales by
 * damageRatio, which callers set through SetDamageRatio.
 */
using UnityEngine;

public class BasicDisc : MonoBehaviour {
	
	public float speed;
	public float damage;
	public Sprite discSprite;
	/// <summary>
	/// This defaults to zero, so a disc whose ratio was never set deals no damage.
	/// </summary>
	protected float damageRatio;

	void OnEnable(){
		gameObject.GetComponent<SpriteRenderer>().sprite = discSprite;
		Invoke("Remove", 1f);
	}
	
	void Update () {
		transform.position += transform.up * speed * Time.deltaTime;
	}
	
	void OnTriggerEnter2D(Collider2D hit){
		// Unity still sends trigger messages to disabled behaviours, so this check stops disabled
		// disc scripts on a shared object from reacting.
		if (enabled == true){
			HitObject(hit);
		}
	}
	
	protected virtual void HitObject(Collider2D hit){

		if(hit.gameObject.tag.Equals("Box")){
			// Destroy takes effect at the end of the frame, so the box position can still be read
			// on the next line.
			GameObject.Destroy(hit.gameObject);
			WallArrayMaker.current.BreakBox(Mathf.RoundToInt(hit.gameObject.transform.position.x), Mathf.RoundToInt(hit.gameObject.transform.position.y));
			Remove();
			SoundEffects.current.breakBox.Play();
			GameObject tempEffect = EffectsPool.current.GetPooledObject();
			tempEffect.SetActive(true);
			tempEffect.GetComponent<Animator>().SetTrigger("BoxBreak");
			tempEffect.transform.position = hit.transform.position;
		}

		else if(hit.gameObject.tag.Equals("Wall")){
			Remove();
		}
		
		else if(hit.gameObject.tag.Equals("BreakableWall")){
			Remove();
		}
		
		else if(hit.gameObject.tag.Equals("Friend")){
			Remove();
		}
		
		else if(hit.gameObject.tag.Equals("Enemy")){
			// For example, damage 10 with ratio 1.5 gives 15, and the 0.7 to 1.3 roll makes the
			// hit 10.5 to 19.5.
			hit.gameObject.GetComponent<BasicEnemy>().TakeDamage(damage * damageRatio * Random.Range(0.7f, 1.3f));
			Remove();
		}
		
		else if(hit.gameObject.tag.Equals("Pulse")){
			Remove();
		}
	}
	
	protected virtual void Remove(){	
		GameObject tempEffect = EffectsPool.current.GetPooledObject();
		tempEffect.SetActive(true);
		tempEffect.GetComponent<Animator>().SetTrigger("ProjectileBreak");
		tempEffect.transform.position = transform.position;
		gameObject.SetActive(false);
	}

	void OnDisable(){
		// Cancels the pending Remove, so a reused disc isn't removed by a timer left over from its
		// previous flight.
		CancelInvoke();
	}
	

	public void SetDamageRatio(float damageRatio){
		this.damageRatio = damageRatio;
	}
}
