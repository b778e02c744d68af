/*
 * Runs a short cutscene for one actor on the inherited stage counter. Stage 1 freezes the player,
 * hides the objective arrow and adds a waypoint to the actor's WaypointSystem. Stages 2 and 3 each
 * show a line that Space moves past. Stage 4 meets the exit door's condition and unfreezes the
 * player.
 */
using UnityEngine;

public class Level5Purple : CutsceneActor {
	
	public GameObject player;
	public GameObject endLevel;
	
	void Update() {
		// Only the two stages whose message asks for Space listen for it. CancelInvoke drops the
		// spacebar tip still pending from InitiateStage, so that tip cannot appear over the next
		// line.
		if(stage == 2 || stage == 3) {
			if(Input.GetKeyDown(KeyCode.Space)) {
				player.GetComponent<PlayerStats>().CancelInvoke();
				player.GetComponent<PlayerStats>().SetScreenTip(null);
				IncrementStage();
			}
		}
	}
	
	public override void InitiateStage() {
		switch(stage) {
		case 0:
			break;
		case 1:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(18.75f, 21.7f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			ObjectiveArrow.current.gameObject.SetActive(false);
			break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Thank goodness! You saved us! (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("I think the last malware-infested place is the server. You should go there. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 4:
			endLevel.GetComponent<Door>().ConditionMet();
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			break;
		}
	}
}
