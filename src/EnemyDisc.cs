/*
 * Enemy projectile that reuses BasicDisc's movement but lasts four seconds and damages the player
 * instead of enemies. It breaks boxes, and walls, friends and pulses stop it. Shooters set its
 * damage and speed through SetDamage and SetSpeed before activating it.
 */
using UnityEngine;

public class EnemyDisc : BasicDisc {
	void OnEnable(){
		gameObject.GetComponent<SpriteRenderer>().sprite = discSprite;
		Invoke ("Remove", 4f);
	}

	protected override void HitObject(Collider2D hit){
		
		if(hit.gameObject.tag.Equals("Box")){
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
		
		else if(hit.gameObject.tag.Equals("Player")){
			SoundEffects.current.takeDamage.Play();
			// No damageRatio applies here, so damage 10 hits for 7 to 13.
			hit.gameObject.GetComponent<PlayerStats>().TakeDamage(damage * Random.Range(0.7f, 1.3f), false);
			Remove();
		}
		
		else if(hit.gameObject.tag.Equals("Pulse")){
			Remove();
		}
	}

	public void SetDamage(float damage){
		this.damage = damage;
	}
	
	public void SetSpeed(float speed){
		this.speed = speed;
	}
}
