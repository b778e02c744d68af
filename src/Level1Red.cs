/*
 * Scripted route for a guide actor in the first level. The walking itself comes from the base
 * class; each stage only extends the path by adding waypoints. Stages are raised from outside
 * through SetStage, and SetStage ignores any stage not above the current one. So each leg is added
 * at most once, and a skipped stage's waypoints are never added.
 */
using UnityEngine;

public class Level1Red : CutsceneActor
{
	/// <summary>
	/// Stages 1 to 11 each add one leg, while 0 and any stage above 11 change nothing. Every leg
	/// starts on the row or column where the previous one ended, e.g. stage 1 ends at (2, 16.9) and
	/// stage 2 starts at (4.5, 16.9), so the actor moves only horizontally or vertically.
	/// </summary>
	public override void InitiateStage() {
		switch(stage) {
		case 0:
		//Do nothing
		break;
		case 1:
			//Go to start dialogue box
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-4.7f, 14.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(2f, 14.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(2f, 17f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(2f, 16.9f); //Fudge waypoint so that the arrow notifier works
		break;
		case 2:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, 16.9f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, 25.5f);
			// Same 0.1 back-step as the last point of stage 1, here down from 25.5 to 25.4.
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, 25.4f);
		break;
		case 3:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(13f, 25.4f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(13f, 23f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(13f, 23.1f);
		break;
		case 4:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(15.5f, 23.1f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(15.5f, 16.8f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(13.1f, 16.8f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(13.1f, 16.7f);
		break;
		case 5:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(18f, 16.7f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(18f, 14.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(23f, 14.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(23f, 17.3f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(23f, 17.2f);
		break;
		case 6:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(23f, 11f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(26.5f, 11f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(26.5f, 6.75f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.2f, 6.75f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.2f, 6.65f);
		break;
		case 7:
			// Unlike the neighbouring stages, this leg ends without a 0.1 back-step; stage 8
			// carries on along y 3.5 from x 21.4 to 18.
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(24.2f, 3.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(21.4f, 3.5f);
		break;
		case 8:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(18f, 3.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(18f, 1f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(15.5f, 1f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(15.5f, -4.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(17.75f, -4.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(17.75f, -7.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(17.65f, -7.5f);
		break;
		case 9:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(8f, -7.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(8f, -5.15f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(7.5f, -5.15f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(7.5f, -5.25f);
		break;
		case 10:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(7.5f, -4f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, -4f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(4.5f, 0f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(1.5f, 0f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(1.5f, 0.5f);
			// The closing step here is along x, from 1.5 to 1.6, as in stages 8 and 11, rather
			// than along y as in the other stages.
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(1.6f, 0.5f);
		break;
		case 11:
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(1f, 0.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(1f, 3.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-6.5f, 3.5f);
			gameObject.GetComponent<WaypointSystem>().AddWaypoint(-6.4f, 3.5f);
		break;
		}
	}
}
