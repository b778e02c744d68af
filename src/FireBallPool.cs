/*
 * Provides pooled fireballs through a static reference set in Awake.
 */
using UnityEngine;

public class FireBallPool : GenericPool {
	
	public static FireBallPool current;
	
	void Awake() {
		current = this;
	}
}
