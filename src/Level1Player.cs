using UnityEngine;

public class Level1Player : CutsceneActor
{
	/// <summary>
	/// Walks the player to a fixed spot at level start.
	/// </summary>
	protected override void PostStart() {
		gameObject.GetComponent<WaypointSystem>().AddWaypoint(-7.7f, 13.5f);
	}

	public override void InitiateStage() {
		switch(stage) {
		case 0:
		//Do nothing
		break;
		case 1:
			// Only this component is removed, handing the object back to normal player control.
			Destroy(this); //Delete the level1player component
		break;
		}
	}
	
	void OnDestroy() {
		anim.speed = 1f; //Necessary so that PlayerMove's animation speed doesn't read blue's anim speed
	}
}
