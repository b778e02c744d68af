/*
 * Trigger zone that pushes a cutscene actor to a fixed stage and then destroys itself, reacting
 * either to any Friend or Player collider or only to the actor itself.
 */
using UnityEngine;

public class CutsceneActorNotify : MonoBehaviour
{
	public int stage;
	public GameObject actor;
	public bool separateTrigger;
	
	void OnTriggerEnter2D(Collider2D hit) {
		if(separateTrigger) {
			if(hit.gameObject.tag.Equals("Friend") || hit.gameObject.tag.Equals("Player")) {
				actor.GetComponent<CutsceneActor>().SetStage(stage);
				Destroy(gameObject);
			}
		}
		if(!separateTrigger && hit.gameObject.Equals(actor)) {
			hit.gameObject.GetComponent<CutsceneActor>().SetStage(stage);
			Destroy(gameObject);
		}
	}
}
