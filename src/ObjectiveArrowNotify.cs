/*
 * Player trigger that can show a message and then, in this priority, hide the arrow, follow a
 * moving target or point at a fixed one. It destroys itself afterwards unless keepHostActive is
 * set.
 */
using UnityEngine;

public class ObjectiveArrowNotify : MonoBehaviour {
	
	public bool deactivate = false;
	public GameObject movingTarget = null;
	public Vector2 target = Vector2.zero;
	public bool keepHostActive = false;
	public string message = null;
	
	void OnTriggerEnter2D(Collider2D hit) {
		if(hit.gameObject.tag == "Player") {
			if(message != null)
				hit.gameObject.GetComponent<PlayerStats>().SetMessage(message);
			if(deactivate)
				ObjectiveArrow.current.gameObject.SetActive(false);
			else if(movingTarget != null)
				ObjectiveArrow.current.SetTarget(movingTarget);
			else if(target.x != 0f || target.y != 0f)
				ObjectiveArrow.current.SetTarget(target);
			if(!keepHostActive)
			Destroy(gameObject);
		}
	}
}
