using UnityEngine;

/// <summary>
/// The charger: runs at the player in a line, hits on contact, then rests. When disarmed it explodes
/// through BasicEnemy.Deactivate.
/// </summary>
public class FragmenterAI : EnemyAI {

	//distance at which the charge hits the player
	private float hitRange = 1f;

	void Start(){
		idleMin = 0.8f;
		idleMax = 5f;
		idleTimeMin = 1f;
		idleTimeMax = 3f;
		agroRange = 6.5f;
		agressiveCoolDown = 2.5f;
		damage = 14f;
		player = PlayerMove.player;
		gameObject.GetComponent<BasicEnemy>().SetMaxHealth(110f);
		gameObject.GetComponent<BasicEnemy>().SetSpeed(6.5f);
		gameObject.GetComponent<BasicEnemy>().SetMoneyReward(5);
		ToIdle();
	}

	protected override void ToHunt(){
		// A forced idle is a rest: no charging until it runs out.
		if(state != EnemyState.ForceIdle){
			gameObject.GetComponent<BasicEnemy>().ClearWaypoints();
			gameObject.GetComponent<BasicEnemy>().SetChargePlayer(true);
			state = EnemyState.Hunt;
			CancelInvoke();
			Invoke("ToIdle", agressiveCoolDown);
		}
	}

	protected override void Hunt(){
		if((player.transform.position - transform.position).magnitude < hitRange){
			player.GetComponent<PlayerStats>().TakeDamage(damage, false);
			SoundEffects.current.takeDamage.Play();
			ToForceIdle();
		}
	}
}
