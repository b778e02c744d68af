using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Web Bot Boss, on its centre object (tagged Enemy, with a BasicEnemy). It runs the BossState
/// stages in order on timers and starts over after FenceLowered. Its fences are solid walls, so
/// discs only reach the centre while one fence is lowered.
/// </summary>
public class WebnetBossAI : MonoBehaviour {

	public List<GameObject> shooters;
	public List<GameObject> fences;
	//seconds in each stage, in the order of BossState
	public float[] stageTimes = {6f, 5f, 1.5f, 4f, 2.5f, 7f};
	//seconds between shots in the shooting stages
	public float discInterval = 0.6f;
	public float bombInterval = 1.5f;
	public float ballInterval = 1.2f;
	//degrees per second the centre turns while shooting discs
	public float turnSpeed = 45f;
	public float chargeSpeed = 7f;
	public float chargeDamage = 20f;
	public float pushForce = 1500f;
	public float ballDamage = 15f;
	public float ballSpeed = 5f;
	public float health = 900f;
	public int moneyReward = 60;

	private GameObject player;
	private BossState state;
	private float stageTime;
	private float shotTime;
	private GameObject loweredFence;

	void Start(){
		player = PlayerMove.player;
		gameObject.GetComponent<BasicEnemy>().SetMaxHealth(health);
		gameObject.GetComponent<BasicEnemy>().SetSpeed(chargeSpeed);
		gameObject.GetComponent<BasicEnemy>().SetMoneyReward(moneyReward);
		SetState(BossState.DiscShoot);
	}

	void Update(){
		stageTime -= Time.deltaTime;
		shotTime -= Time.deltaTime;
		if(state == BossState.DiscShoot){
			transform.eulerAngles += new Vector3(0, 0, turnSpeed * Time.deltaTime);
			if(shotTime <= 0){
				shotTime = discInterval;
				foreach(GameObject shooter in shooters){
					shooter.GetComponent<BossShooter>().ShootEnemyDisc();
				}
			}
		}else if(state == BossState.BombShoot){
			if(shotTime <= 0){
				shotTime = bombInterval;
				foreach(GameObject shooter in shooters){
					shooter.GetComponent<BossShooter>().ShootBomb();
				}
			}
		}else if(state == BossState.FenceLowered){
			if(shotTime <= 0){
				shotTime = ballInterval;
				ShootEnergyBall();
			}
		}
		if(stageTime <= 0){
			SetState(state == BossState.FenceLowered ? BossState.DiscShoot : state + 1);
		}
	}

	private void SetState(BossState newState){
		// A lowered fence goes back up whatever stage comes next.
		if(loweredFence != null){
			loweredFence.SetActive(true);
			loweredFence = null;
		}
		state = newState;
		stageTime = stageTimes[(int)newState];
		shotTime = 0;
		gameObject.GetComponent<BasicEnemy>().SetChargePlayer(newState == BossState.Charge);
		if(newState == BossState.FenceLowered){
			loweredFence = fences[Random.Range(0, fences.Count)];
			loweredFence.SetActive(false);
		}
	}

	private void ShootEnergyBall(){
		GameObject ball = FireBallPool.current.GetPooledObject();
		// The pooled ball carries every fireball script; only the energy ball is turned back on.
		MonoBehaviour[] components = ball.GetComponents<MonoBehaviour>();
		foreach(MonoBehaviour component in components){
			component.enabled = false;
		}
		ball.GetComponent<BossEnergyBall>().enabled = true;
		ball.GetComponent<BossEnergyBall>().SetDamage(ballDamage);
		ball.GetComponent<BossEnergyBall>().SetSpeed(ballSpeed);
		gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
		ball.transform.rotation = transform.rotation;
		// Starts outside the fences, so its own walls do not stop it.
		ball.transform.position = transform.position + transform.up * 3f;
		ball.SetActive(true);
	}

	/// <summary>
	/// Every ongoing collision of the body comes here. During the charge the player is hit and
	/// pushed away, and the charge ends on the player or on a wall other than its own fences.
	/// </summary>
	public void HitObject(Collision2D hit){
		if(state != BossState.Charge){
			return;
		}
		if(hit.gameObject.tag.Equals("Player")){
			hit.gameObject.GetComponent<PlayerStats>().TakeDamage(chargeDamage, false);
			SoundEffects.current.takeDamage.Play();
			Vector3 away = (hit.transform.position - transform.position).normalized;
			hit.gameObject.rigidbody2D.AddForce(new Vector2(away.x, away.y) * pushForce);
			SetState(BossState.CoolDown);
		}else if(hit.gameObject.tag.Equals("Wall") && !fences.Contains(hit.gameObject)){
			SetState(BossState.CoolDown);
		}
	}
}
