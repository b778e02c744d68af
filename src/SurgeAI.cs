using UnityEngine;

/// <summary>
/// The bug: chases the player along the wall grid and shocks them with a pulse from PulsePool, then
/// backs off once the pulse has hit.
/// </summary>
public class SurgeAI : EnemyAI {

	//how close the hunt must end for a shock
	private float attackRange = 1.5f;
	//how long a shock lasts
	private float attackTime = 0.8f;
	//how long it backs off after a hit
	private float fleeTime = 0.6f;
	//the pulse in use while attacking
	private GameObject pulse;

	void Start(){
		idleMin = 0.6f;
		idleMax = 4f;
		idleTimeMin = 1f;
		idleTimeMax = 2.5f;
		agroRange = 5.5f;
		pathfindingExtension = 3;
		agressiveCoolDown = 2f;
		damage = 9f;
		player = PlayerMove.player;
		gameObject.GetComponent<BasicEnemy>().SetMaxHealth(80f);
		gameObject.GetComponent<BasicEnemy>().SetSpeed(3.8f);
		gameObject.GetComponent<BasicEnemy>().SetMoneyReward(3);
		ToIdle();
	}

	protected override void ToHunt(){
		// A forced idle is a rest: no hunting until it runs out.
		if(state == EnemyState.ForceIdle){
			return;
		}
		if(gameObject.GetComponent<BasicEnemy>().SetWaypointsToTarget(Mathf.RoundToInt(player.transform.position.x), Mathf.RoundToInt(player.transform.position.y), 0, pathfindingExtension)){
			state = EnemyState.Hunt;
			CancelInvoke();
			Invoke("ToIdle", agressiveCoolDown);
		}else{
			ToIdle();
		}
	}

	protected override void HuntEnd(){
		if((player.transform.position - transform.position).magnitude < attackRange){
			ToAttack();
		}else{
			ToHunt();
		}
	}

	protected override void ToAttack(){
		pulse = PulsePool.current.GetPooledObject();
		if(pulse != null){
			pulse.transform.position = transform.position;
			pulse.GetComponent<SurgePulse>().SetDamage(damage);
			pulse.GetComponent<SurgePulse>().SetSurge(gameObject);
			pulse.SetActive(true);
		}
		state = EnemyState.Attack;
		CancelInvoke();
		Invoke("ToIdle", attackTime);
	}

	//called by the pulse once it has shocked the player
	public void HitPlayer(){
		ToFlee();
	}

	protected override void ToFlee(){
		RemovePulse();
		gameObject.GetComponent<BasicEnemy>().SetFleePlayer(true);
		state = EnemyState.Flee;
		CancelInvoke();
		Invoke("ToForceIdle", fleeTime);
	}

	protected override void ToIdle(){
		RemovePulse();
		base.ToIdle();
	}

	protected override void ToForceIdle(){
		RemovePulse();
		base.ToForceIdle();
	}

	//the pulse goes back to its pool whatever ends the attack
	private void RemovePulse(){
		if(pulse != null){
			pulse.SetActive(false);
			pulse = null;
		}
	}

	void OnDisable(){
		RemovePulse();
		CancelInvoke();
	}
}
