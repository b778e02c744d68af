/*
 * Configures a ShooterAI enemy with slow, long-range stats and gives it its own hunting, attacking
 * and attack-entry behaviour. Start fills the inherited tuning fields and the BasicEnemy health,
 * speed and reward, then enters idle. Hunt and Attack both count shootingTime down each frame and
 * fire when it reaches zero. Attack also raises a chance that the enemy falls back to Hunt.
 */
using UnityEngine;

public class AdwareAI : ShooterAI {

	void Start(){
		idleMin = 1.2f;
		idleMax = 10f;
		idleTimeMin = 1.5f;
		idleTimeMax = 4f;
		agroRange = 8.4f;
		pathfindingExtension = 6;
		agressiveCoolDown = 5f;
		damage = 16f;
		player = PlayerMove.player;
		shootingInterval = 2.2f;
		// Starting at the full interval delays the first shot by 2.2 seconds.
		shootingTime = shootingInterval;
		discSpeed = 24f;
		baseRetargetRate = 20;
		chanceOfRetarget = 0;
		retargetIncrease = 5;
		gameObject.GetComponent<BasicEnemy>().SetMaxHealth(190f);
		gameObject.GetComponent<BasicEnemy>().SetSpeed(5.6f);
		gameObject.GetComponent<BasicEnemy>().SetMoneyReward(6);
		ToIdle();
	}
	
	protected override void Hunt(){
		gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
		shootingTime -= Time.deltaTime;
		if(shootingTime <= 0.0f){
			shootingTime = shootingInterval;
			Shoot();
		}
	}
	
	protected override void Attack(){
		shootingTime -= Time.deltaTime;
		if(shootingTime <= 0.0f){
			shootingTime = shootingInterval;
			gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
			Shoot();
			if(Mathf.RoundToInt(player.transform.position.x) == Mathf.RoundToInt(transform.position.x) == (Mathf.RoundToInt(player.transform.position.y) == Mathf.RoundToInt(transform.position.y))){
				// chanceOfRetarget restarts at baseRetargetRate in ToAttack and grows by
				// retargetIncrease after each failed roll, giving 20, then 25, then 30 percent.
				if(Random.Range(0,100) < chanceOfRetarget){
					ToHunt();
				}else{
					chanceOfRetarget += retargetIncrease;
				}
			}
		}
		// This check runs every frame rather than only when a shot fires, so the enemy can drop
		// back to Hunt between shots.
		if (gameObject.GetComponent<BasicEnemy>().NoBlock(Physics2D.OverlapAreaAll(new Vector2(transform.position.x, transform.position.y), new Vector2(player.transform.position.x, player.transform.position.y))) == false){
			ToHunt();
		}
	}
	
	protected override void ToAttack(){
		if(state != EnemyState.Stunned){
			gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
			state = EnemyState.Attack;
			chanceOfRetarget = baseRetargetRate;
			CancelInvoke();
		}
	}
}
