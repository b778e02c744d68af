/*
 * Player disc that, on hitting an enemy, applies its rolled damage as poison split into equal
 * ticks instead of one hit. All its other collisions behave as in BasicDisc.
 */
using UnityEngine;

public class PoisonDisc : BasicDisc {

	public float timeInterval;
	public int repititions;
	
	protected override void HitObject(Collider2D hit){
		if(enabled == true){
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
			
			else if(hit.gameObject.tag.Equals("Enemy")){
				// The total is divided across repititions, which must be above zero. For example,
				// damage 30, ratio 1, a roll of 1.0 and 3 repetitions give 10 per tick, one every
				// timeInterval.
				hit.gameObject.GetComponent<BasicEnemy>().AddPoison(((damage * damageRatio * Random.Range(0.7f ,1.3f))/ repititions), timeInterval, repititions);
				Remove();
			}
			
			else if(hit.gameObject.tag.Equals("Pulse")){
				Remove();
			}
		}
	}
}
