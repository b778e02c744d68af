/*
 * A switch that, when the player touches it, signals each linked door, plays the button sound and
 * swaps to a spent sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Switch : MonoBehaviour {

	public Sprite deadSwitch;
	public List<GameObject> doors;

	void OnTriggerEnter2D(Collider2D hit) {
		if(hit.gameObject.tag.Equals("Player")) {
			for(int i = 0; i < doors.Count; i++) {
				doors[i].GetComponent<Door>().ConditionMet();
			}

			SoundEffects.current.button.Play();

			gameObject.GetComponent<SpriteRenderer>().sprite = deadSwitch;
			// Disabling the collider means the switch triggers only once.
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
}
