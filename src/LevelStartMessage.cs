/*
 * Shows a level's intro text in a GUI box and keeps the player frozen until Space is pressed more
 * than 2 s after the first frame, then destroys itself. The static displayed flag tells whether
 * such a box is up.
 */
using UnityEngine;

public class LevelStartMessage : MonoBehaviour {

	public string message;
	public GameObject player;

	public static bool displayed;

	private float timeSinceStart;
	private int w;
	private int h;

	void Start() {
		w = Screen.width; h = Screen.height;
		player.GetComponent<PlayerMove>().Freeze();
		player.GetComponent<PlayerShoot>().Freeze();
		player.GetComponent<PlayerStats>().Invoke("SetScreenTipToSpacebar", 2f);
		displayed = true;
	}

	void OnGUI() {
		GUI.skin = GameControl.current.skin;
		// For a 1920x1080 screen the box sits at (192, 108) and is 1104 by 540 pixels, using sizes
		// read once at Start.
		GUI.Box(new Rect(w * 0.1f, h * 0.1f, w * 0.575f, h * 0.5f), message + "\n\n(Press Space to Continue)", GUI.skin.GetStyle("boxbg"));
	}

	void Update() {
		timeSinceStart += Time.deltaTime;
		if(timeSinceStart > 2f && Input.GetKeyDown(KeyCode.Space)) {
			player.GetComponent<PlayerStats>().SetScreenTip(null);
			displayed = false;
			Destroy(gameObject);
			player.GetComponent<PlayerMove>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerShoot>().Invoke("Unfreeze", 0.01f);
			player.GetComponent<PlayerStats>().CancelInvoke();
		}
	}
}
