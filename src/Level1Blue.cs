/*
 * Tutorial guide in the first level: it walks to a first waypoint at start, advances the tutorial
 * at stage 1, walks off at stage 2 and is removed at stage 3.
 */
using UnityEngine;

public class Level1Blue : CutsceneActor
{
	public GameObject tutorialControl;

	protected override void PostStart() {
		gameObject.GetComponent<WaypointSystem>().AddWaypoint(-6.6f, 14.1f);
	}

	public override void InitiateStage() {
		switch(stage) {
		case 0:
		//Do nothing
		break;
		case 1:
			tutorialControl.GetComponent<TutorialControl>().SetTutorialProgress(1);
		break;
		case 2:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-6.6f, 14.7f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-12f, 14.7f);
		break;
		case 3:
			Destroy(gameObject);
		break;
		}
	}
}
