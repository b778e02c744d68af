/*
 * Enemy fireball that grows from unit scale while flying for up to four seconds and reacts only to
 * the player, passing through walls and boxes. On hitting the player it deals damage, removes
 * itself and plays a fireball explosion where it was.
 */
using UnityEngine;

public class SpamBotFireBall : EnemyDisc {
	
	public float growSpeed;
	
	void OnEnable(){
		gameObject.GetComponent<SpriteRenderer>().sprite = discSprite;
		transform.localScale = Vector3.one;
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
			tempEffect.GetComponent<Animator>().SetTrigger("FireballExplosion");
			tempEffect.transform.position = transform.position;
		}
	}
	
	protected override void Remove(){	
		gameObject.SetActive(false);
	}
}
