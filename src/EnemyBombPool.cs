/*
 * Provides pooled enemy bombs through a static reference set in Awake.
 */
using UnityEngine;

public class EnemyBombPool : GenericPool {
	
	public static EnemyBombPool current;
	
	void Awake() {
		current = this;
	}
}
