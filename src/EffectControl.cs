/*
 * Hides a pooled effect three seconds after its timer was last reset, and moves it with guide
 * until then.
 */
using UnityEngine;

public class EffectControl : MonoBehaviour {
		
	public GameObject guide;
	private float timeSincePlay;
		
	void Update () {
			timeSincePlay += Time.deltaTime;
			if(timeSincePlay > 3f){
				gameObject.SetActive(false);
				guide = null;
			}
			if(guide != null){
				transform.position = guide.transform.position;
			}
		}
		
	/// <summary>
	/// Call this on reuse; otherwise the old time carries over and the effect hides on its first
	/// frame.
	/// </summary>
	public void ResetTime(){
			timeSincePlay = 0f;
		}
}
