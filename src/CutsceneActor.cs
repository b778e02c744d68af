using UnityEngine;

/// <summary>
/// Base for scripted characters that walk waypoints and advance through numbered stages.
/// </summary>
public abstract class CutsceneActor : MonoBehaviour
{
	public float speed;
	protected int stage = 0;
	protected Animator anim;
	
	void Start() {
		anim = GetComponent<Animator>();
		// Animation plays faster or slower in proportion to the actor's speed relative to the
		// player's.
		anim.speed = speed / PlayerMove.speed;		
		PostStart();
	}
	
	void FixedUpdate() {
		gameObject.GetComponent<WaypointSystem>().MoveTowardWaypoint(speed);
		// Running shows while the first waypoint is active; this assumes the list is never empty.
		anim.SetBool("Running", gameObject.GetComponent<WaypointSystem>().GetWaypoints()[0].active);
	}
	
	public void SetStage(int stage) {
		// Stages only move forward; a repeated or lower stage number is ignored, so each stage
		// starts once.
		if(stage > this.stage) {
			this.stage = stage;
			InitiateStage();
		}
	}
	
	protected void IncrementStage() {
		SetStage(stage + 1);
	}
	
	//Put things in here that you want to happen only when the game starts
	protected virtual void PostStart() {}
	
	//Override to define what happens on each stage
	public abstract void InitiateStage();
}
