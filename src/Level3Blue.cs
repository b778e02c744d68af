/*
 * Scripted briefing for the third level in two parts. Stages 1 to 4 walk the actor in, freeze the
 * player and run a Space-driven briefing that ends by unfreezing the player and pointing the
 * objective arrow. Stages 5 to 8 repeat the pattern once the level is done and finish by reporting
 * a condition to the end-level door. Stages 1 and 5 come from outside through SetStage, the others
 * through Space.
 */
using UnityEngine;

public class Level3Blue : CutsceneActor
{
	public GameObject player;
	public GameObject endLevel;

	void Update() {
		// These are the stages whose message ends in a Space prompt; stages 4 and 8 are reached
		// from 3 and 7 here.
		if(stage == 2 || stage == 3 || stage == 6 || stage == 7) {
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
		//Do nothing
		break;
		case 1:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-14.2f, 3.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-14.2f, 1.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-14.1f, 1.5f);
			// Freezing is delayed by Invoke for 0.01 s, so it lands a moment after the walk
			// starts.
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
		break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("FBLA Antivirus! I see you passed your training. Listen - the Firewall has been breached. We need you to go in and disarm the malware. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("We've stashed some SHOCKWAVE DISCS in this room for your disposal. Shockwave discs release a surge of energy around you, damaging all nearby enemies. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("Use those discs if you want to. We'll stay back and defend the ethernet port from any stray malware. You'll have to clear out the Firewall on your own. Good Luck!");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			// Points the arrow at (-15.5, 1.5), near where stage 5 later walks the actor, at
			// (-15.5, 0.15).
			ObjectiveArrow.current.SetTarget(-15.5f, 1.5f);
		break;
		//stage == 5 is triggered at the end of the level
		case 5:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-14.1f, 0.15f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-15.5f, 0.15f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-15.5f, 0.05f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			// Hides the arrow that has been shown since stage 4 while the closing briefing runs.
			ObjectiveArrow.current.gameObject.SetActive(false);
		break;
		case 6:
			player.GetComponent<PlayerStats>().SetMessage("Oh it's terrible! While you were disarming the malware, several viruses broke our defense and entered the ethernet port! (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 7:
			player.GetComponent<PlayerStats>().SetMessage("We tried to trace their destination IP address. We think they're headed for a laptop next! It's up to you to stop them, FBLA Antivirus! (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 8:
			// Reports one met condition to the end-level Door after the final Space press, rather
			// than when the closing walk begins.
			endLevel.GetComponent<Door>().ConditionMet();
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
		break;
		}
	}
}
