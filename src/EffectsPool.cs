/*
 * Pools visual effects like GenericPool, but resets each reused effect's timer before handing it
 * out. Awake sets the static reference, so the last instance to wake owns it.
 */
using UnityEngine;

public class EffectsPool : GenericPool {
	
	public static EffectsPool current;
	
	void Awake() {
		current = this;
	}

	public override GameObject GetPooledObject() {
		for(int i = 0; i < pooledObjects.Count; i++) {
			if(!pooledObjects[i].activeInHierarchy) {
				pooledObjects[i].GetComponent<EffectControl>().ResetTime();
				return pooledObjects[i];
			}
		}
		
		if(willGrow) {
			// A newly grown effect is returned without ResetTime being called.
			GameObject obj = (GameObject)Instantiate(pooledObject);
			pooledObjects.Add(obj);
			return obj;
		}
		
		return null;
	}
}
