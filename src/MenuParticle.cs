/*
 * Keeps a menu particle drifting between random edge points: each physics step passes 200 ×
 * fixedDeltaTime to WaypointSystem, and when its first waypoint reports inactive, Reset queues a
 * new destination.
 */
using UnityEngine;

public class MenuParticle : MonoBehaviour {


	void FixedUpdate () {
		gameObject.GetComponent<WaypointSystem>().MoveTowardWaypoint(200f* Time.fixedDeltaTime);
		if (!gameObject.GetComponent<WaypointSystem>().GetWaypoints()[0].active){
			Reset();
		}
	}

	void Reset(){
		Vector2 newDestination;
		// Integer Random.Range excludes the upper bound, giving 0 to 3: the x = -15 or 15 edge, or
		// the y = 9 or -9 edge, with the other coordinate random.
		switch(Random.Range(0,4)){
		case 0:
			newDestination.x=-15f;
			newDestination.y=Random.Range(-9f,9f);
			break;
		case 1:
			newDestination.x=15f;
			newDestination.y=Random.Range(-9f,9f);
			break;
		case 2:
			newDestination.x=Random.Range(-15f,15f);
			newDestination.y=9f;
			break;
		case 3:
			newDestination.x=Random.Range(-15f,15f);
			newDestination.y=-9f;
			break;
		default:
			newDestination.x=Random.Range(-15f,15f);
			newDestination.y=9f;
			break;
		}
		gameObject.GetComponent<WaypointSystem>().AddWaypoint(newDestination.x,newDestination.y);
	}
}
