/*
 * Holds the scene's shared audio sources in one component and exposes it through a static
 * reference, so any script can play a named effect without its own AudioSource. Awake sets the
 * reference, so the last instance to wake owns it.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {

	public static SoundEffects current;

	public AudioSource shoot;
	public AudioSource shockwave;
	public AudioSource shield;
	public AudioSource plantBomb;

	public AudioSource button;
	public AudioSource powerUp;

	public AudioSource shock;
	public AudioSource takeDamage;
	public AudioSource explosiveDamage;

	public AudioSource breakBox;

	public AudioSource majorButton;
	public AudioSource minorButton;

	public AudioSource exit;

	public AudioSource disarmEnemy;
	public AudioSource poisonCloud;

	public AudioSource explosion;

	void Awake() {
		current = this;
	}
}
