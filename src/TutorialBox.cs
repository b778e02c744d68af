/*
 * Reports its tutorialProgress to the linked TutorialControl and cancels that component's pending
 * invokes whenever disabled.
 */
using UnityEngine;

public class TutorialBox : MonoBehaviour {
	
	public GameObject tutorialControl;
	public int tutorialProgress;
	
	void OnDisable()
    {
		if(tutorialControl != null) {
			tutorialControl.GetComponent<TutorialControl>().SetTutorialProgress(tutorialProgress);
			tutorialControl.GetComponent<TutorialControl>().CancelInvoke();
		}
	}
	
}
