/*
 * Scripted briefing in the fourth level. Stage 1, set from outside, walks the actor to (0, 28),
 * freezes the player and hides the objective arrow. Stage 2 must also come from outside, after
 * which Space moves through stages 3 to 5. Stage 5 releases the player and points the arrow at
 * (19.5, 39.5).
 */
using UnityEngine;

public class Level4Red : CutsceneActor
{
	public GameObject player;
	
	void Update() {
		// Stage 1 is not included, so Space does nothing while the actor is still walking in;
		// stage 2 has to be set through SetStage.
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
		//Do nothing
		break;
		case 1:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(0f, 28f);
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			ObjectiveArrow.current.gameObject.SetActive(false);
		break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("Pleasant to see you again. Look, this laptop is in grave danger. I came here to inspect it and there was no previous antivirus software installed. (Press Space to Continue)");
			// Each message stage schedules the Space prompt 8 s out, and a Space press in Update
			// cancels it before it shows.
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("That's right - desolate. You're the only defense this laptop has. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("Also, there's a new red-colored threat called a MACRO. Macros are often hidden in documets or email attachments, and conduct their mischief using a software's built-in language. However, they're easy to detect. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("To combat them, I recommend using BOMB DISCS, which can be planted onto the ground, and will activate when an enemy steps on them. Macros will charge at you, and fall into the trap! Good luck out there!");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(19.5f, 39.5f);
		break;
		}
	}
}
