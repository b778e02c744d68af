/*
 * Exposes the scene's bomb pool through a static reference set in Awake.
 */
using UnityEngine;

public class BombPool : GenericPool {

	public static BombPool current;

	void Awake() {
		current = this;
	}
}
