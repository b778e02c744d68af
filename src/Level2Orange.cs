/*
 * Scripted dialogue for a guide in the second level. External triggers raise the stage, and each
 * stage walks the actor, freezes or unfreezes the player, shows a PlayerStats message and marks
 * the speaker with TalkIcon. Only stage 2 can be advanced by the player, with Space; stages 1 and
 * 4 to 8 must be set through SetStage from elsewhere.
 */
using UnityEngine;

public class Level2Orange : CutsceneActor
{
	public GameObject player;
	
	/// <summary>
	/// CancelInvoke with no arguments drops every pending Invoke on PlayerStats, including the
	/// delayed spacebar tip queued in stage 2, so the tip can't appear after the message has moved
	/// on.
	/// </summary>
	void Update() {
		if(stage == 2 && Input.GetKeyDown(KeyCode.Space)) {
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
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.5f, 7.8f);
			// Freeze runs through Invoke with a 0.01 s delay, so the player stays controllable
			// until that delay passes rather than being frozen within this call.
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Thank goodness you've arrived! The Network Switch has been overrun by malware! We need you to clear out the Network Switch before traveling to the Firewall. (Press Space to Continue)");
			// The spacebar prompt is only scheduled, appearing 8 s later unless Space is pressed
			// first.
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("We've managed to secure the room above us, so if you need power-ups, head UP into that room. However, the malware are in the room to the LEFT.");
			TalkIcon.current.SetTalker(gameObject);
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
		break;
		case 4:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(16.5f, 7.8f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("Hey, one more thing - be careful. There's a new type of malware that shoots projectiles. Also, there might be other types that you'll be unprepared for. Just.. Don't get yourself serialized.");
			TalkIcon.current.SetTalker(gameObject);
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
		break;
		case 6:
			// Teleports to a new room before walking, so this leg doesn't depend on where stage 5
			// left the actor.
			transform.position = new Vector3(20.5f, 61.5f, 0f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(14.5f, 61.5f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 7:
			player.GetComponent<PlayerStats>().SetMessage("Great job so far! These two spawners in the next room are the last trace of infestation in the Network Switch. Disarm them!");
			TalkIcon.current.SetTalker(gameObject);
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
		break;
		case 8:
			player.GetComponent<PlayerStats>().SetMessage("Nice work! I'm impressed. Your next stop is the Firewall. There's been a serious breach of security there. Step into the ethernet port on the left side of this room to be serialized.");
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(6f, 61.5f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(-7.5f, 61.5f);
		break;
		}
	}
}
