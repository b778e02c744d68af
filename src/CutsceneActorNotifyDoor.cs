/*
 * Door variant that, once enough conditions are met, advances a cutscene actor to a set stage and
 * destroys itself.
 */
using UnityEngine;

public class CutsceneActorNotifyDoor : Door
{
	public int stage;
	public GameObject actor;
	
	public override void ConditionMet() {
		conditionsMet += 1;
		if(conditionsMet >= conditionsToUnlock) {
			actor.GetComponent<CutsceneActor>().SetStage(stage);
			Destroy(gameObject);
		}
	}
}
