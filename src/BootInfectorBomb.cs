/*
 * Enemy bomb that travels forward at a randomised speed, changes that speed by acceleration each
 * frame, and becomes a larger stationary mine once its speed reaches zero. Solid hits set the
 * speed to zero instead of removing it. Touching the player deals damage, removes the bomb and
 * plays an explosion. The mine removes itself ten seconds after it stops.
 */
using UnityEngine;

public class BootInfectorBomb : BasicDisc {
	
	public float acceleration;
	public Sprite enemyBomb;
	private float currentSpeed;
	private bool activated;

	void OnEnable(){
		activated = false;
		// A speed of 10 gives a starting speed between 7 and 13.
		currentSpeed = speed * Random.Range(0.7f,1.3f);
		// Scale and collider size are reset here because an earlier use may have left the enlarged
		// mine values.
		transform.localScale = new Vector3(1.0f,1.0f,0.0f);
		gameObject.GetComponent<CircleCollider2D>().radius = 0.25f;
		gameObject.GetComponent<SpriteRenderer>().sprite = discSprite;
	}
	
	void Update () {
		currentSpeed += acceleration * Time.deltaTime;
		if (currentSpeed <= 0.0f){
			currentSpeed = 0.0f;
			// activated makes the mine setup and the ten-second timer run only once per launch.
			if(activated == false){
				activated = true;
				transform.eulerAngles = Vector3.zero;
				gameObject.GetComponent<SpriteRenderer>().sprite = enemyBomb;
				transform.localScale = new Vector3(2.25f, 2.25f, 0.0f);
				gameObject.GetComponent<CircleCollider2D>().radius = 0.5f;
				Invoke("Remove", 10.0f);
			}
		}
		transform.position += transform.up * currentSpeed * Time.deltaTime;
	}
	
	protected override void HitObject(Collider2D hit){

		if(hit.gameObject.tag.Equals("Box")){
			// A zeroed speed leads to activation on the next Update only if acceleration is zero
			// or negative.
			currentSpeed = 0.0f;
		}

		else if(hit.gameObject.tag.Equals("Wall")){
			currentSpeed = 0.0f;
		}
		
		else if(hit.gameObject.tag.Equals("BreakableWall")){
			currentSpeed = 0.0f;
		}
		
		else if(hit.gameObject.tag.Equals("Player")){
			hit.gameObject.GetComponent<PlayerStats>().TakeDamage(damage * Random.Range(0.7f, 1.3f), false);
			Remove();
			SoundEffects.current.explosion.Play();
			GameObject tempEffect = EffectsPool.current.GetPooledObject();
			tempEffect.SetActive(true);
			tempEffect.GetComponent<Animator>().SetTrigger("Explosion");
			tempEffect.transform.position = transform.position;
		}
		
		else if(hit.gameObject.tag.Equals("Pulse")){
			currentSpeed = 0.0f;
		}
	}
	
	/// <summary>
	/// Unlike BasicDisc, this removal spawns no break effect.
	/// </summary>
	protected override void Remove(){
		gameObject.SetActive(false);
	}

	void OnDisable(){
		CancelInvoke();
	}
}
