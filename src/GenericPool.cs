/*
 * Keeps a list of inactive copies of one prefab, created in Start, and hands out any copy that is
 * not active in the hierarchy; callers activate it themselves. When every copy is in use, it
 * instantiates another if willGrow is set, and otherwise returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenericPool : MonoBehaviour {

	public GameObject pooledObject;
	public int pooledAmount;
	public bool willGrow;

	protected List<GameObject> pooledObjects;

	void Start () {
		pooledObjects = new List<GameObject>();

		for(int i = 0; i < pooledAmount; i++) {
			GameObject obj = (GameObject)Instantiate(pooledObject);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	/// <summary>
	/// Needs Start to have built the list first.
	/// </summary>
	public virtual GameObject GetPooledObject() {
		for(int i = 0; i < pooledObjects.Count; i++) {
			if(!pooledObjects[i].activeInHierarchy) {
				return pooledObjects[i];
			}
		}

		if(willGrow) {
			GameObject obj = (GameObject)Instantiate(pooledObject);
			pooledObjects.Add(obj);
			return obj;
		}

		return null;
	}
}
