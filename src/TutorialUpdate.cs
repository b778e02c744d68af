/*
 * On the player's first entry, forwards its stage to TutorialControl, then destroys this component
 * so it fires once.
 */
using UnityEngine;

public class TutorialUpdate : MonoBehaviour {
	public GameObject tutorialControl;
	public int tutorialProgress;

	void OnTriggerEnter2D (Collider2D hit) {
		if (hit.gameObject.tag.Equals("Player")) {
			tutorialControl.GetComponent<TutorialControl>().SetTutorialProgress(tutorialProgress);
			Destroy (this);
		}
	}
}
