/*
 * Scripted warning in the third level. Stage 1, set from outside, freezes the player and hides the
 * objective arrow, and stages 2 and 3 follow on Space. Stage 3 releases the player and points the
 * arrow at (-41.5, 23.5).
 */
using UnityEngine;

public class Level3Purple : CutsceneActor
{
	public GameObject player;
	
	/// <summary>
	/// Stage 3 has no Space prompt of its own and is the last stage InitiateStage handles.
	/// </summary>
	void Update() {
		if(stage == 1 || stage == 2) {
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
			player.GetComponent<PlayerStats>().SetMessage("So you found out about those nasty stealth viruses. They're a pain to disarm because they're so difficult to track! They also poison you, slowing you down. (Press Space to Continue)");
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
			// Hidden here and shown again by SetTarget in stage 3, which reactivates the arrow.
			ObjectiveArrow.current.gameObject.SetActive(false);
		break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("More sophisticated ones have the ability to disguise themselves as clean files, making it incredibly difficult for anti-virus software to detect them. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("One strategy the humans developed is to start the system via disc boot, then instruct anti-virus software like us to run a scan. Hopefully this infestation doesn't come to that.");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			ObjectiveArrow.current.SetTarget(-41.5f, 23.5f);
		break;
		}
	}
}
