/*
 * Publishes the disc pool through a static reference so shooters can draw projectiles.
 */
using UnityEngine;

public class DiscPool : GenericPool {
	
	public static DiscPool current;
	
	void Awake() {
		current = this;
	}
}
