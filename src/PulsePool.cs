/*
 * Provides pooled pulses through a static reference set in Awake.
 */
using UnityEngine;

public class PulsePool : GenericPool {
	
	public static PulsePool current;
	
	void Awake() {
		current = this;
	}
}
