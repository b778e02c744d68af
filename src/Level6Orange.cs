/*
 * Runs a cutscene in which this actor explains two virus types, driven by the inherited stage
 * field that both methods read. Stage 1 freezes the player, hides the objective arrow and gives
 * the actor three waypoints. Stages 2 to 5 show one line each until Space is pressed. Stage 6
 * gives a closing line, unfreezes the player and sets a new objective arrow target.
 */
using UnityEngine;

public class Level6Orange : CutsceneActor {
	
	public GameObject player;
	
	void Update() {
		// Space advances only while a line with a Space prompt is showing; before stage 2 and at
		// stage 6 it is ignored. Each press first clears pending PlayerStats invokes and the
		// screen tip, so a delayed spacebar tip from the previous line does not show.
		if(stage == 2 || stage == 3 || stage == 4 || stage == 5) {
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
			// The three points run 2.5 to the right along y 38.5, then take a small 0.1 step down.
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(2.0f, 38.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, 38.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, 38.4f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			ObjectiveArrow.current.gameObject.SetActive(false);
			break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Hey there! You must be curious about the malware you're fighting. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("I've done some observing. The green ones that release nasty poison gas are called FILE INFECTOR VIRUSES. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("Simply put, they take root in a host file, sometimes overwriting it. Then, when the host file executes, the virus operates. I suggest keeping your distance from them to avoid triggering their poison attack. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("Then you have DIRECT ACTION VIRUSES, which only activate when the host file is executed. They shoot quick and accurate darts. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 6:
			player.GetComponent<PlayerStats>().SetMessage("Good luck disarming the remaining malware. You're the network's last hope.");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(10.4f, 40.5f);
			break;
		}
	}
}
