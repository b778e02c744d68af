/*
 * Boss projectile that starts at double scale, grows by growSpeed per second while flying, and
 * disappears after four seconds. It damages the player and removes itself, stops at walls, and
 * destroys breakable walls it reaches. Objects with other tags pass through it.
 */
using UnityEngine;

public class BossEnergyBall : EnemyDisc {
	
	public float growSpeed;

	void OnEnable(){
		gameObject.GetComponent<SpriteRenderer>().sprite = discSprite;
		// For example, growSpeed 0.5 grows it from 2 to 4 over its four-second life.
		transform.localScale = Vector3.one * 2.0f;
		Invoke("Remove", 4f);
	}
	
	void Update () {
		transform.localScale += Vector3.one * growSpeed * Time.deltaTime;
		transform.position += transform.up * speed * Time.deltaTime;
	}
	
	protected override void HitObject(Collider2D hit){
		if(hit.gameObject.tag.Equals("Player")){
			hit.gameObject.GetComponent<PlayerStats>().TakeDamage(damage * Random.Range(0.7f, 1.3f), false);
			Remove();
			SoundEffects.current.explosion.Play();
			GameObject tempEffect = EffectsPool.current.GetPooledObject();
			tempEffect.SetActive(true);
			tempEffect.GetComponent<Animator>().SetTrigger("Explosion");
			tempEffect.transform.position = hit.transform.position;
		}
		
		else if(hit.gameObject.tag.Equals("Wall")){
			Remove();
		}
		
		else if(hit.gameObject.tag.Equals("BreakableWall")){
			// The wall is removed outright, and the ball ends with an explosion at the wall's
			// position.
			GameObject.Destroy(hit.gameObject);
			Remove();
			SoundEffects.current.explosion.Play();
			GameObject tempEffect = EffectsPool.current.GetPooledObject();
			tempEffect.SetActive(true);
			tempEffect.GetComponent<Animator>().SetTrigger("Explosion");
			tempEffect.transform.position = hit.transform.position;
		}
	}
	
	protected override void Remove(){	
		gameObject.SetActive(false);
	}

}
