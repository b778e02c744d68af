/*
 * Configures a fast-firing ShooterAI enemy whose shots are bombs from EnemyBombPool rather than
 * discs. Attack fires every 0.8 seconds, re-aims at the player only half of the time, and may
 * return to Hunt after a shot. ToAttack resets both the shot timer and the retarget chance each
 * time the enemy enters Attack.
 */
using UnityEngine;

public class BootInfectorAI : ShooterAI {

	void Start(){
		idleMin = 0.4f;
		idleMax = 4f;
		idleTimeMin = 0.75f;
		idleTimeMax = 1.9f;
		agroRange = 7.2f;
		pathfindingExtension = 4;
		agressiveCoolDown = 3f;
		damage = 7f;
		player = PlayerMove.player;
		shootingInterval = 0.8f;
		shootingTime = 0f;
		baseRetargetRate = 10;
		chanceOfRetarget = 0;
		retargetIncrease = 8;
		gameObject.GetComponent<BasicEnemy>().SetMaxHealth(135);
		gameObject.GetComponent<BasicEnemy>().SetSpeed(4.5f);
		gameObject.GetComponent<BasicEnemy>().SetMoneyReward(4);
		ToIdle();
	}
	
	protected override void Attack(){
		shootingTime -= Time.deltaTime;
		if(shootingTime <= 0.0f){
			// Half of the shots keep the previous facing, so the bombs scatter instead of all
			// aiming at the player.
			if (Random.Range(0, 100) < 50){
				gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
			}
			Shoot();
			shootingTime = shootingInterval;
			if(Mathf.RoundToInt(player.transform.position.x) == Mathf.RoundToInt(transform.position.x) == (Mathf.RoundToInt(player.transform.position.y) == Mathf.RoundToInt(transform.position.y))){
				// Either the rising roll or a false NoBlock result over the rectangle between
				// enemy and player sends it back to Hunt. The chance starts at 10 and rises by 8
				// after each failed check.
				if(Random.Range(0,100) < chanceOfRetarget || gameObject.GetComponent<BasicEnemy>().NoBlock(Physics2D.OverlapAreaAll(new Vector2(transform.position.x, transform.position.y), new Vector2(player.transform.position.x, player.transform.position.y))) == false){
					ToHunt();
				}else{
					chanceOfRetarget += retargetIncrease;
				}
			}
		}
	}
	
	protected override void ToAttack(){
		if(state != EnemyState.Stunned){
			gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
			state = EnemyState.Attack;
			// A full interval here makes the first attack shot wait 0.8 seconds after the enemy
			// enters Attack.
			shootingTime = shootingInterval;
			chanceOfRetarget = baseRetargetRate;
			CancelInvoke();
		}
	}
	
	
	protected override void Shoot(){
		GameObject tempDisc = EnemyBombPool.current.GetPooledObject();
		tempDisc.transform.position = transform.position;
		// The bomb spawns half a unit ahead along the facing, so it starts clear of the shooter.
		tempDisc.transform.position += transform.up * 0.5f;
		tempDisc.transform.rotation = transform.rotation;
		tempDisc.SetActive(true);
	}
}
