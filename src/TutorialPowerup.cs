/*
 * When the player enters, aims the objective arrow at whichever other powerup still exists,
 * preferring A, and calls ConditionMet on each listed door.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPowerup : MonoBehaviour {
	public GameObject otherPowerupA, otherPowerupB;
	public List <GameObject> doors;
	void OnTriggerEnter2D (Collider2D hit) {
		if (hit.gameObject.tag == "Player") {
			if (otherPowerupA != null) {
				ObjectiveArrow.current.SetTarget (otherPowerupA);
			} else if (otherPowerupB != null) {
				ObjectiveArrow.current.SetTarget (otherPowerupB);
			}
			for (int i = 0; i < doors.Count; i++) {
				doors [i].GetComponent < Door > ().ConditionMet ();
			}
		}
	}
}
