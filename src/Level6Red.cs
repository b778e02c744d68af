/*
 * Runs two separate cutscenes for one actor on a single stage counter. Stages 1 to 5 add
 * waypoints, show three lines advanced with Space, and then unfreeze the player with the objective
 * arrow aimed ahead. Stages 6 to 10 repeat the pattern with two more waypoints, three more lines
 * and a second arrow target. Neither the step from 5 to 6 nor the one from 1 to 2 comes from Space
 * in this class.
 */
using UnityEngine;

public class Level6Red : CutsceneActor {

	public GameObject player;

	void Update() {
		// The listed stages are exactly the ones whose message ends with a Space prompt: 2 to 4 in
		// the first talk and 7 to 9 in the second. Stages 5 and 10 hold the closing lines, which
		// Space does not advance.
		if(stage == 2 || stage == 3 || stage == 4 || stage == 7 || stage == 8 || stage == 9) {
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
			// These points run 3 units right along y 1.5, then 0.2 down. The stage 6 waypoints
			// continue from that last point: 3 more to the right at y 1.3, then up to y 3.25.
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(19.5f, 1.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(22.5f, 1.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(22.5f, 1.3f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Well, this is it, FBLA Antivirus. This server is completely filled with malware. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("I haven't been able to keep track of the new types of malware. You'll run into a few allies who can teach you about them. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("I do know that a nasty WEB BOT BOSS has taken over the central portion of the server. You may have to dispose of it. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("Well, good luck. Don't get serialized!");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(19.5f, 7.5f);
			break;
		case 6:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(25.5f, 1.3f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(25.5f, 3.25f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			// Hiding the arrow here covers the frozen second talk. Stage 10 then sets a new target
			// at the same y of 7.5, 6 units right of the stage 5 target.
			ObjectiveArrow.current.gameObject.SetActive(false);
			break;
		case 7:
			player.GetComponent<PlayerStats>().SetMessage("I think the WEB BOT BOSS is right above us, FBLA Antivirus. I hope you're ready for the fight. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 8:
			player.GetComponent<PlayerStats>().SetMessage("It has four different attacks, but is only vulnerable to your discs during one stage... (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 9:
			player.GetComponent<PlayerStats>().SetMessage("This stage is when it deactivtes one of its electric fences to shoot energy balls at you. This is your chance to disarm it! (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 10:
			player.GetComponent<PlayerStats>().SetMessage("With the fence lowered, your discs can penetrate its defenses. Aim for the center, its weakest point! Good luck!");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(25.5f, 7.5f);
			break;
		}
	}
}
