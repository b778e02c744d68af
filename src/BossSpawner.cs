/*
 * One-shot trigger: when the player enters, it switches the camera's music to the boss track,
 * activates the boss and two walls, points the objective arrow at the boss, and destroys itself so
 * it cannot fire again.
 */
using UnityEngine;

public class BossSpawner : MonoBehaviour {

	public GameObject camera;
	public AudioClip bossAudio;
	public float volume;
	public GameObject boss;
	public GameObject wallA;
	public GameObject wallB;

	void OnTriggerEnter2D(Collider2D hit) {
		if(hit.gameObject.tag.Equals("Player")){
			camera.GetComponent<AudioSource>().clip = bossAudio;
			camera.GetComponent<AudioSource>().volume = volume;
			camera.GetComponent<AudioSource>().Play();
			boss.SetActive(true);
			wallA.SetActive(true);
			wallB.SetActive(true);
			ObjectiveArrow.current.SetTarget(boss);
			Destroy(gameObject);
		}
	}
}
