using UnityEngine;

/// <summary>
/// The training byte of the tutorial: a moving target that wanders with EnemyAI's idle and never
/// hunts, attacks or hurts. Disarmed, it pays its data like every enemy.
/// </summary>
public class TrainingByteAI : EnemyAI {

	void Start(){
		idleMin = 0.8f;
		idleMax = 4f;
		idleTimeMin = 1f;
		idleTimeMax = 2.5f;
		player = PlayerMove.player;
		gameObject.GetComponent<BasicEnemy>().SetMaxHealth(60f);
		gameObject.GetComponent<BasicEnemy>().SetSpeed(2.5f);
		gameObject.GetComponent<BasicEnemy>().SetMoneyReward(2);
		ToIdle();
	}
}
