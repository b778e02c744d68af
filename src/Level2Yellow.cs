/*
 * Scripted guide for the second level's supply room. Stages 1, 2 and 3 each walk the actor along a
 * different route to a different end point and freeze the player. Stage 4 shows a message and
 * waits for Space, and stage 5 unfreezes the player.
 */
using UnityEngine;

public class Level2Yellow : CutsceneActor
{
	public GameObject player;
	
	/// <summary>
	/// Only stage 4 advances on Space; stages 1 to 4 must be set from outside, and since SetStage
	/// never goes back, entering at stage 3 skips the routes of stages 1 and 2.
	/// </summary>
	void Update() {
		if(stage == 4 && Input.GetKeyDown(KeyCode.Space)) {
			player.GetComponent<PlayerStats>().CancelInvoke();
			player.GetComponent<PlayerStats>().SetScreenTip(null);
			IncrementStage();
		}
	}

	public override void InitiateStage() {
		switch(stage) {
		case 0:
		//Do nothing
		break;
		case 1:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.5f, 21.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(20.5f, 21.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(20.5f, 20.5f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 2:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.5f, 21.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(16.5f, 21.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(16.5f, 25.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(15.5f, 25.5f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 3:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.5f, 29.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(20.5f, 29.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(20.5f, 30.5f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("So you've found our stash. Don't use all the energy power-ups at once. Also, along the right side of this room are some SHIELD DISCS. (Press Space to Continue)");
			// The Space prompt appears after 8 s unless Update cancels it first.
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("When used, shield discs restore part of your energy bar, and grant you temporary immunity. Use them wisely!");
			// Within this class, this is the only place the player is unfrozen after the freezes
			// in stages 1 to 3.
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
		break;
		}
	}
}
