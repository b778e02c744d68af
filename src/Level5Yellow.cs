/*
 * Runs a talking cutscene for one actor on the inherited stage counter, which Update and
 * InitiateStage both read. Stage 1 freezes the player, hides the objective arrow and adds a
 * waypoint. Stages 2 to 5 each show a line that Space moves past. Stage 6 shows a closing line,
 * unfreezes the player and sets a new objective arrow target.
 */
using UnityEngine;

public class Level5Yellow : CutsceneActor {
	
	public GameObject player;
	
	void Update() {
		// Stages 1 and 6 are left out, so Space cannot skip stage 1 or move past the closing line.
		// With no case after 6, the sequence ends there.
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
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(18.0f, 2.8f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			ObjectiveArrow.current.gameObject.SetActive(false);
			break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Ah, FBLA Antivirus. It's good to see that you haven't been serialized. (Press Space to Continue)");
			// The spacebar tip is only scheduled, 8 seconds out. Pressing Space sooner cancels it
			// in Update, so the tip shows only if the player waits on this line.
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("Earlier I was scouting out the boot infectors, but now I realize that TRACKING COOKIES are more dangerous. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("Tracking cookies record a victim's entries and send the data back to the designer. With all this information, they'll stalk you and chase you effortlessly! (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("I recommend laying down BOMB DISCS along a path, then leading the tracking cookies into the path, triggering the bombs and disarming the tracking cookies. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8.0f);
			TalkIcon.current.SetTalker(gameObject);
			break;
		case 6:
			player.GetComponent<PlayerStats>().SetMessage("I'm telling you this because the captive software personnel are being held by an army of tracking cookies. Use your bombs to your advantage, and good luck.");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(16.5f, 2.0f);
			break;
		}
	}
}
