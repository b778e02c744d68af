/*
 * Opening briefing for the fifth level, without any walking. Stage 1, set from outside, freezes
 * the player and shows the first message, and Space advances through stages 2 to 5. Stage 5
 * releases the player and points the objective arrow at (7.7, 2).
 */
using UnityEngine;

public class Level5Orange : CutsceneActor
{
	public GameObject player;
	
	void Update() {
		// Every message stage from 1 to 4 ends in a Space prompt, so each advances here; stage 5
		// shows the last message and handles no further input.
		if(stage == 1 || stage == 2 || stage == 3 || stage == 4) {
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
			player.GetComponent<PlayerStats>().SetMessage("We meet again, FBLA Antivirus. This, time, your mission is to rescue the software personnel held captive by the malware. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			// Freezing uses a 0.01 s Invoke, so the player can still act for that moment after the
			// message appears.
			player.GetComponent<PlayerShoot>().Invoke("Freeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Freeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 2:
			player.GetComponent<PlayerStats>().SetMessage("I sent a friend to scout the maze. He noticed that there's a new threat we should be worried about: Boot Infectors. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 3:
			player.GetComponent<PlayerStats>().SetMessage("BOOT INFECTORS are vicious. They attack the section of the hard drive that starts the computer. In here, they shoot motion-sensor bombs. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 4:
			player.GetComponent<PlayerStats>().SetMessage("Obviously, try to avoid their motion-sensor bombs. I recommend disarming them quickly, before they corrupt the boot sector. (Press Space to Continue)");
			player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 8f);
			TalkIcon.current.SetTalker(gameObject);
		break;
		case 5:
			player.GetComponent<PlayerStats>().SetMessage("Anyway, it's time you begin this rescue mission. The captive software personnel are located in the center of this maze. Get going!");
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			TalkIcon.current.SetTalker(gameObject);
			// SetTarget also reactivates the arrow if it was hidden.
			ObjectiveArrow.current.SetTarget(7.7f, 2f);
		break;
		}
	}
}
