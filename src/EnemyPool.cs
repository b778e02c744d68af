/*
 * Pools enemies and can also report the first pooled enemy currently active in the hierarchy.
 */
using UnityEngine;

public class EnemyPool : GenericPool {

	public static EnemyPool current;

	void Awake() {
		current = this;
	}

	/// <summary>
	/// Returns null when no pooled enemy is active.
	/// </summary>
	public GameObject GetActiveEnemy() {
		for(int i = 0; i < pooledObjects.Count; i++) {
			if(pooledObjects[i].activeInHierarchy) {
				return pooledObjects[i];
			}
		}
		
		return null;
	}
}
