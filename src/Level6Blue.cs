/*
 * Plays a four-line briefing on the inherited stage counter. Stage 1 freezes the player, hides the
 * objective arrow and adds two waypoints to the actor's WaypointSystem. Stages 2 to 4 show lines
 * that Space advances. Stage 5 shows a last line, unfreezes the player and sets a new objective
 * arrow target.
 */
using UnityEngine;

public class Level6Blue : CutsceneActor {
	
	public GameObject player;
	
	void Update() {
		// Stage 5 is not listed, because its closing message has no Space prompt. The stage
		// counter therefore stops there.
		if(stage == 2 || stage == 3 || stage == 4) {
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
			// The second point keeps the same x and sits 0.2 below the first.
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(7.2f, 7.0f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(7.2f, 6.8f);
			// Freeze, and later Unfreeze, run through Invoke after 0.01 seconds rather than being
			// called directly, so they take effect slightly later than this call.
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			ObjectiveArrow.current.gameObject.SetActive(false);
			break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Hey! I have some useful information. There are 3 new viruses you should worry about. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("The first are SPAMBOTS. They are notorious for overloading humans' mailboxes with junk emails, called spam. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("Because of this aggressive nature, they shoot large fireballs which are difficult to evade. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("Sadly, I didn't get a good look at the other types of threats. You'll have to find out more about them on your own.");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(4.5f, 10.1f);
			break;
		}
	}
}
