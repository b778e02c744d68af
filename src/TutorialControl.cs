/*
 * Runs the scripted tutorial as a numbered stage machine: Update matches the current stage against
 * per-stage branches that show dialogue through PlayerStats, set the talk icon, set stages on the
 * red actor, aim the objective arrow, open doors and freeze or unfreeze the player. Stages advance
 * from key presses or disc selection inside Update, from delayed IncrementTutorialProgress calls,
 * or from SetTutorialProgress called by TutorialUpdate and TutorialUpdateDoorTrigger.
 * SetTutorialProgress only moves forward and clears pending timers and screen tips, while
 * checkUpdate lets branches that wait on outside events run their setup once per stage.
 */
using UnityEngine;

public class TutorialControl : MonoBehaviour {
	public GameObject player, red, blue, doorAfterPowerUpA, doorAfterPowerUpB, doorAfterDataA, doorAfterDataB;
	/// <summary>
	/// Current stage, starting at 0. Stages 0, 10, 19 and 40 have no branch in Update: 10 and 19
	/// wait on a scheduled IncrementTutorialProgress, and 0 and 40 wait for another object to
	/// advance the stage.
	/// </summary>
	int tutorialProgress;
	/// <summary>
	/// Latch for branches that run one-time setup and then wait for an outside event; each such
	/// branch clears it, and SetTutorialProgress and IncrementTutorialProgress set it again so the
	/// next stage's setup runs once.
	/// </summary>
	bool checkUpdate = true;

	// Use this for initialization
	void Start () {
		// The Invoke delay defers both Freeze calls past this frame's Start calls, as
		// PlayerMove.Freeze uses anim, which PlayerMove assigns in its own Start.
		player.GetComponent < PlayerMove > ().Invoke ("Freeze", 0.01f);
		player.GetComponent < PlayerShoot > ().Invoke ("Freeze", 0.01f);
	}

	// Update is called once per frame
	void Update () {
		// Branches are tested from the highest stage down, so a branch that advances the stage has
		// already passed the check for the new stage; the next stage's branch runs on the next
		// frame at the earliest, and one Space press, for which GetKeyDown is true during a single
		// frame, advances only one stage.
		if (tutorialProgress == 48 && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Remember how you started this level with 100 energy? For every 10 data you collect, you will start levels with 1 extra energy. That's it! Go UP to the first room to be serialized.");
			TalkIcon.current.SetTalker (red);
			doorAfterDataA.GetComponent < Door > ().ConditionMet ();
			doorAfterDataB.GetComponent < Door > ().ConditionMet ();
			ObjectiveArrow.current.SetTarget (-6.5f, 11f);
			checkUpdate = false;
		}
		if (tutorialProgress == 47  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("You might have noticed that you recieved some DATA from each enemy you defeated. Along the bottom edge of this room are extra data. Pick them up and I'll explain what data does.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (-3.5f, 0.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 46  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Excellent! Let's head left into the next room. We've almost made a complete loop around the training sector!");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (11);
			ObjectiveArrow.current.SetTarget (-2.5f, 3.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 45  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Good work! Finish off the rest of the bugs!");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.gameObject.SetActive (false);
			checkUpdate = false;
		}
		// Polls every frame at stage 44 until the selected discs read exactly "Poison Discs";
		// checkUpdate stays true until then, so the prompt appears once, at the moment of the
		// switch.
		if (tutorialProgress == 44 && player.GetComponent < PlayerShoot > ().GetCurrentDiscs ().Equals("Poison Discs") && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Good. Now disarm that spawner immediately!");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (6.57f, 5.75f);
			checkUpdate = false;
		}
		if (tutorialProgress == 43  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Grab those poison discs in the corner, and use X to select them! They deal more damage, but over a longer period of time.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (7.5f, 0.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 42  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Well done. You have one final test. The spawner in this next room will spawn bugs, so you'll have to be careful to avoid their electric shocks. Follow me into the next room.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (10);
			ObjectiveArrow.current.SetTarget (4.5f, -0.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 41 && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("In order for the gate to unlock, you must disarm the remaining training bytes. Disarm them with your anti-virus software discs!");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.gameObject.SetActive (false);
			checkUpdate = false;
		}
		// No latch here: the change to stage 40 stops this branch, and stage 40 has no branch, so
		// the tutorial waits there for another object to advance it after the doors beyond the
		// power-up are told their condition is met.
		if (tutorialProgress == 39 && player.GetComponent < PlayerShoot > ().GetCurrentDiscs ().Equals("Power Discs")) {
			SetTutorialProgress (40);
			player.GetComponent < PlayerStats > ().SetMessage ("Alright. There's a SPAWNER in this next room. It can generate enemies from digital space! Destroy it with your discs before disarming the training bytes.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (9);
			doorAfterPowerUpA.GetComponent < Door > ().ConditionMet ();
			doorAfterPowerUpB.GetComponent < Door > ().ConditionMet ();
			ObjectiveArrow.current.SetTarget (2.5f, -7.5f);
		}
		// Stage 38 completes when the player switches back to basic discs.
		if (tutorialProgress == 38 && player.GetComponent < PlayerShoot > ().GetCurrentDiscs ().Equals("Basic Discs")) {
			SetTutorialProgress (39);
			player.GetComponent < PlayerStats > ().SetMessage ("Good. Do you see how Z and X are used to switch discs? Z moves your selection to the left, while X moves your selection to the right. Press X one more time to switch back to power discs.");
			// The screen tip is scheduled on PlayerStats after a delay; any stage change through
			// SetTutorialProgress or IncrementTutorialProgress cancels it, so it appears only if
			// the player stays in this stage that long.
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToPower", 7);
			TalkIcon.current.SetTalker (red);
		}
		// Leaving power discs before shooting at stage 37 rolls back to 36. This is checked before
		// the Space branch, so switching away and pressing Space in the same frame takes the
		// rollback.
		if (tutorialProgress == 37 && !player.GetComponent < PlayerShoot > ().GetCurrentDiscs ().Equals("Power Discs")) {
			player.GetComponent < PlayerStats > ().SetMessage ("You need to switch back to power discs. Use Z and X to select discs.");
			// Cancels timers on this component and on PlayerStats and clears the tip by hand,
			// because SetTutorialProgress, which does this on a forward move, is not used when
			// moving backward.
			CancelInvoke ();
			player.GetComponent < PlayerStats > ().CancelInvoke ();
			player.GetComponent < PlayerStats > ().SetScreenTip (null);
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToPower", 6);
			TalkIcon.current.SetTalker (red);
			// Assigned directly because SetTutorialProgress ignores lower values; checkUpdate is
			// left unchanged, and the stage 36 branch does not read it.
			tutorialProgress = 36;
		}
		if (tutorialProgress == 37 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (38);
			player.GetComponent < PlayerStats > ().SetMessage ("See? Power discs are faster and stronger, but there's not an infinite supply of them. You can use Z and X to switch between any discs you've found. Press Z to switch back to regular discs.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToBasic", 8);
			TalkIcon.current.SetTalker (red);
		}
		// Advances once power discs are selected; also re-entered after a rollback from 37.
		if (tutorialProgress == 36 && player.GetComponent < PlayerShoot > ().GetCurrentDiscs ().Equals("Power Discs")) {
			SetTutorialProgress (37);
			player.GetComponent < PlayerStats > ().SetMessage ("Good. Now press SPACEBAR to shoot a power disc.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 4	);
			TalkIcon.current.SetTalker (red);
		}
		// Needs no input: on the first frame at 35 it moves straight to 36 and hides the arrow.
		if (tutorialProgress == 35) {
			SetTutorialProgress (36);
			player.GetComponent < PlayerStats > ().SetMessage ("Power discs are a special type of disc. Press X to switch to your power discs.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToPower", 6);
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.gameObject.SetActive (false);
		}
		if (tutorialProgress == 34  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("So, here are some power-ups. The blue one will restore part of your energy bar, and the red one will give you some POWER DISCS. Pick up the red one, and I'll explain.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (15.5f, -6f);
			checkUpdate = false;
		}
		if (tutorialProgress == 33  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("That must have been a tough battle. Don't worry, there's a way to make combat easier. Follow me to the next room and we'll talk about power-ups.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (8);
			ObjectiveArrow.current.SetTarget (15.5f, -3.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 32  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("This should be some good practice. There's a combination of bugs and training bytes in this room. Activate the button, disarm all of them, and try to keep your energy bar as high as possible.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (7);
			ObjectiveArrow.current.SetTarget (18.7f, 3.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 31  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Nice! If you got hit, you may have noticed your ENERGY BAR in the top-right corner decrease. If it hits zero, you'll be serialized and sent back to the menus! Anyway, continue into the next room.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (20f, 3.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 30  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Watch out! If a bug is shocking you, run away and try aiming from a farther distance.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 30);
			TalkIcon.current.SetTalker (red);
			checkUpdate = false;
		}
		if (tutorialProgress == 29  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Bugs - the most basic malware minions. If you get too close, they'll chase you and shock you. Shoot your discs from a distance; I can't have you be serialized during training!");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 30);
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.gameObject.SetActive (false);
			checkUpdate = false;
		}
		if (tutorialProgress == 28  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Great work, FBLA Antivirus! Now it's time for some real combat. Follow me downward to the next room and I'll explain.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (6);
			ObjectiveArrow.current.SetTarget (26.5f, 7.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 27  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Good job! Now disarm the rest of them.");
			TalkIcon.current.SetTalker (red);
			checkUpdate = false;
		}
		if (tutorialProgress == 26  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("There's nothing new in this room. Break the boxes, then disarm the training bytes. Remember, press SPACEBAR to shoot.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 16);
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.gameObject.SetActive (false);
			checkUpdate = false;
		}
		if (tutorialProgress == 25  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Great job disarming that training byte! Let's enter the room to the right for more practice.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (5);
			ObjectiveArrow.current.SetTarget (22.5f, 14.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 24  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Alright. Take aim, and shoot your discs at the training byte! Remember, press SPACEBAR to shoot.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 13);
			TalkIcon.current.SetTalker (red);
			// Points the arrow at an enemy object from EnemyPool rather than at fixed coordinates.
			ObjectiveArrow.current.SetTarget (EnemyPool.current.GetActiveEnemy ());
			checkUpdate = false;
		}
		if (tutorialProgress == 23  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Now it's time for a moving target. Don't be scared, the TRAINING BYTE won't hurt you. Activate the button to release it.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (17f, 16f);
			checkUpdate = false;
		}
		if (tutorialProgress == 22  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Good. Follow me into the next room.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (4);
			ObjectiveArrow.current.SetTarget (15.5f, 18.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 21  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Keep on shooting at those boxes until there's a clear path leading to the button. Then, step on the button to open the next gate.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (18.5f, 28.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 20  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("When you're ready, destroy those boxes in the corner of the room. Boxes can be broken by shooting a disc at them with SPACEBAR.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToBoxes", 8);
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (17.5f, 26f);
			checkUpdate = false;
		}
		// Two Space presses follow stage 17: the first reaches 18 and shows the practice prompt,
		// and this second reaches 19, which has no branch, so IncrementTutorialProgress moves on
		// to 20 four seconds later.
		if (tutorialProgress == 18 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (19);
			// Must follow SetTutorialProgress, whose CancelInvoke would otherwise cancel this new
			// timer. If another object advances the stage during the 4 s, that same CancelInvoke
			// drops this timer so it cannot push the stage one further.
			Invoke ("IncrementTutorialProgress", 4f);
		}
		if (tutorialProgress == 17 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (18);
			player.GetComponent < PlayerStats > ().SetMessage ("Nice! See? It's simple enough. Move around and press SPACEBAR a few more times to get the feel of shooting.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 8);
			TalkIcon.current.SetTalker (red);
		}
		// Runs on arrival at 16 and jumps to 17 at once; SetTutorialProgress sets checkUpdate, so
		// it is cleared again at the end of the branch.
		if (tutorialProgress == 16  && checkUpdate) {
			SetTutorialProgress (17);
			player.GetComponent < PlayerStats > ().SetMessage ("Now, I'm going to teach you how to shoot anti-virus software discs. Try pressing SPACEBAR, right now.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToShoot", 8);
			TalkIcon.current.SetTalker (red);
			// Undoes the PlayerShoot Freeze scheduled in Start.
			player.GetComponent < PlayerShoot> ().Invoke ("Unfreeze", 0.01f);
			ObjectiveArrow.current.gameObject.SetActive (false);
			checkUpdate = false;
		}
		if (tutorialProgress == 15  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Good job! The next room is to the right. Let's go there.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (3);
			ObjectiveArrow.current.SetTarget (11.8f, 25.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 14  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("There are some more buttons in this room. Activate all of them to unlock the gate to the next room.");
			TalkIcon.current.SetTalker (red);
			ObjectiveArrow.current.SetTarget (1.4f, 23.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 13  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Alright, now let's proceed up into the next room.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (2);
			ObjectiveArrow.current.SetTarget (4.5f, 21.5f);
			checkUpdate = false;
		}
		if (tutorialProgress == 12  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("Great. Now FBLA Antivirus, certain gates, such as this one, can be opened by activating a nearby button. Step on the button in the center of this room to open the gate.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (1);
			ObjectiveArrow.current.SetTarget (4.5f, 14.5f);
			checkUpdate = false;
		}
		// Reached 2 s after movement starts at stage 9, through the delayed
		// IncrementTutorialProgress.
		if (tutorialProgress == 11  && checkUpdate) {
			player.GetComponent < PlayerStats > ().SetMessage ("So that's easy enough. Follow me into the room to the right.");
			TalkIcon.current.SetTalker (red);
			red.GetComponent < Level1Red > ().SetStage (1);
			ObjectiveArrow.current.SetTarget (0.5f, 14.5f);
			checkUpdate = false;
		}
		// A held arrow key counts, so this fires on the first frame any arrow is down; the stage
		// then becomes 10 and the branch stops matching, so only one timer is scheduled.
		if (tutorialProgress == 9) {
			if (Input.GetKey (KeyCode.LeftArrow) || Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.DownArrow)) {
				SetTutorialProgress (10);
				// Scheduled after SetTutorialProgress for the same reason as at stage 18.
				Invoke ("IncrementTutorialProgress", 2f);
			}
		}
		if (tutorialProgress == 8 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (9);
			player.GetComponent < PlayerStats > ().SetMessage ("Alright, FBLA Antivirus. Let's start training. Movement is achieved with the arrow keys. Try pressing the ARROW KEYS to move.");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToArrowKeys", 8);
			TalkIcon.current.SetTalker (red);
			// Undoes the PlayerMove Freeze from Start, so walking starts with the movement lesson.
			player.GetComponent < PlayerMove > ().Invoke ("Unfreeze", 0.01f);
		}
		if (tutorialProgress == 7 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (8);
			player.GetComponent < PlayerStats > ().SetMessage ("Yes Sir. (Press Space to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			TalkIcon.current.SetTalker (blue);
			// Advances the CutsceneActor stages on Blue and on the player alongside Blue's reply.
			blue.GetComponent<CutsceneActor>().SetStage(2);
			player.GetComponent<CutsceneActor>().SetStage(1);
		}
		if (tutorialProgress == 6 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (7);
			player.GetComponent < PlayerStats > ().SetMessage ("Okay, FBLA Antivirus. You're in my hands now. Blue, you're free to go. (Press Space to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			TalkIcon.current.SetTalker (red);
		}
		if (tutorialProgress == 5 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (6);
			player.GetComponent < PlayerStats > ().SetMessage ("FBLA Antivirus. (Press Space to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			// The player object is shown as the speaker for this line.
			TalkIcon.current.SetTalker (player);
		}
		if (tutorialProgress == 4 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (5);
			player.GetComponent < PlayerStats > ().SetMessage ("Well, alright. What's the name? (Press Space to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			TalkIcon.current.SetTalker (red);
		}
		if (tutorialProgress == 3 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (4);
			player.GetComponent < PlayerStats > ().SetMessage ("It came with instructions to be deserialized here for training. (Press Space to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			TalkIcon.current.SetTalker (blue);
		}
		if (tutorialProgress == 2 && Input.GetKeyDown (KeyCode.Space)) {
			SetTutorialProgress (3);
			player.GetComponent < PlayerStats > ().SetMessage ("Well? What's it doing here? (Press Space to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			TalkIcon.current.SetTalker (red);
		}
		// Stage 1 needs no key: the first message appears on the first frame at 1, and since stage
		// 2 was tested earlier in this Update, its Space check starts on the next frame.
		if (tutorialProgress == 1) {
			SetTutorialProgress (2);
			player.GetComponent < PlayerStats > ().SetMessage ("Red! This computer virus tracker just came in through the disc drive! (Press Spacebar to Continue)");
			player.GetComponent < PlayerStats > ().Invoke ("SetScreenTipToSpacebar", 8);
			TalkIcon.current.SetTalker (blue);
		}
	}

	/// <summary>
	/// Moves the stage forward only. When it does, it cancels all pending Invokes on PlayerStats
	/// and clears the screen tip, cancels this component's pending IncrementTutorialProgress, and
	/// re-arms checkUpdate.
	/// </summary>
	public void SetTutorialProgress (int tutorialProgress) {
		// Equal or lower values are ignored: at stage 15, a trigger carrying 14 or 15 changes
		// nothing, so re-crossing old triggers cannot rewind the tutorial.
		if (tutorialProgress > this.tutorialProgress) {
			player.GetComponent < PlayerStats > ().CancelInvoke ();
			player.GetComponent < PlayerStats > ().SetScreenTip (null);
			this.tutorialProgress = tutorialProgress;
			// Example: at 19 with the 4 s increment pending, a trigger setting 21 cancels it, so
			// the stage stays 21 instead of becoming 22.
			CancelInvoke ();
			checkUpdate = true;
		}
	}

	/// <summary>
	/// Target of the delayed Invokes at stages 9 and 18. It adds one without the forward-only check
	/// and, unlike SetTutorialProgress, leaves this component's other timers in place.
	/// </summary>
	public void IncrementTutorialProgress () {
		player.GetComponent < PlayerStats > ().CancelInvoke ();
		player.GetComponent < PlayerStats > ().SetScreenTip (null);
		tutorialProgress++;
		checkUpdate = true;
	}
}
