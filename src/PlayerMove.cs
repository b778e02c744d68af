/*
 * Moves the player one axis at a time from the arrow keys and drags a camera-holding follower
 * along at an offset. Awake publishes the object in the static player field, Start sizes the
 * offset from the follower's orthographic size and screen aspect, and Freeze stops input movement
 * while the follower keeps tracking.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {
	public static GameObject player;
	public static float speed = 5f;
	public GameObject follower;
	Animator anim;
	bool frozen;

	Vector3 cameraOffset = new Vector3(2.5f, -1.5f, -10f);
	void Awake () {
		player = this.gameObject;
	}

	void Start () {
		anim = GetComponent < Animator> ();
		float screenRatio = (float)Screen.width / Screen.height;
		// Example: orthographic size 5 on a 1920x1080 screen gives x = 5 × 1.778 × 0.225 ≈ 2.0 and
		// y = -0.55; z keeps -10.
		cameraOffset.x = follower.camera.orthographicSize * screenRatio* 0.225f;
		cameraOffset.y = follower.camera.orthographicSize * -0.11f;
	}

	void FixedUpdate () {
		if (!frozen) {
			Vector3 movement = new Vector3 (0, 0, 0);
			// The else-if chain honours one arrow per step, preferring right, left, down, then up,
			// so motion is never diagonal.
			if (Input.GetKey (KeyCode.RightArrow)) {
				movement.x = movement.x + 1;
				transform.eulerAngles = new Vector3 (0, 0, -90);
			} else if (Input.GetKey (KeyCode.LeftArrow)) {
				movement.x = movement.x - 1;
				transform.eulerAngles = new Vector3 (0, 0, 90);
			} else if (Input.GetKey (KeyCode.DownArrow)) {
				movement.y = movement.y - 1;
				transform.eulerAngles = new Vector3 (0, 0, 180);
			} else if (Input.GetKey (KeyCode.UpArrow)) {
				movement.y = movement.y + 1;
				transform.eulerAngles = new Vector3 (0, 0, 0);
			}
			if (gameObject.GetComponent<PlayerStats> ().GetLongestPoison () > 0f) {
				movement *= 0.65f;
			}
			anim.SetBool ("Running", !movement.Equals (Vector3.zero));
			transform.position += movement * speed * Time.fixedDeltaTime;
		}
		follower.transform.position = transform.position + cameraOffset;
	}

	public void Freeze () {
		frozen = true;
		anim.SetBool ("Running", false);
	}

	public void Unfreeze () {
		frozen = false;
	}

	public bool GetFrozen () {
		return frozen;
	}
}
