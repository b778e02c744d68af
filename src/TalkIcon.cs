/*
 * Shows one icon a unit above whoever is speaking and follows them each frame. It hides after 2.4
 * seconds, or as soon as the speaker is destroyed.
 */
using UnityEngine;

public class TalkIcon : MonoBehaviour {

	public static TalkIcon current;

	private GameObject talker;
	private Vector3 offset = new Vector3(0.0f, 1.0f, 0.0f);
	
	void Awake() {
		current = this;
		renderer.enabled = false;
	}

	void Update () {
		if(renderer.enabled) {
			if(talker != null) {
				transform.position = talker.transform.position + offset;
			} else {
				Hide();
			}
		}
	}

	public void SetTalker(GameObject talker) {
		this.talker = talker;
		transform.position = talker.transform.position + offset;
		renderer.enabled = true;

		// Cancelling first restarts the 2.4-second timer whenever a new talker takes over.
		CancelInvoke();
		Invoke("Hide", 2.4f);
	}

	private void Hide() {
		renderer.enabled = false;
		talker = null;
	}
}
