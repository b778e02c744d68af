/*
 * A Door whose ConditionMet, once its count reaches conditionsToUnlock, forwards its stage to
 * TutorialControl and destroys its whole game object.
 */
using UnityEngine;

public class TutorialUpdateDoorTrigger : Door {
	public GameObject tutorialControl;
	public int tutorialProgress;

	public override void ConditionMet () {
		conditionsMet++;
		if (conditionsMet >= conditionsToUnlock) {
			tutorialControl.GetComponent<TutorialControl>().SetTutorialProgress(tutorialProgress);
			Destroy (this.gameObject);
		}
	}
}
