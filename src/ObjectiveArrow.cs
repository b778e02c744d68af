/*
 * Single on-screen arrow that leads the player to a point or a moving object. Awake registers it
 * in current and hides it, and SetTarget moves the target marker and shows the arrow. Update
 * either hovers the arrow over a nearby target or places it beside the player, turned toward a
 * distant one.
 */
using UnityEngine;

public class ObjectiveArrow : MonoBehaviour
{
	public static ObjectiveArrow current = null;
	
	public GameObject targetLocation;

	public GameObject player;

	private GameObject moveableTarget;

	private Vector3 offset = new Vector3(0f, 0.6f, 0f);
	
	void Awake() {
		current = this;
		gameObject.SetActive(false);
	}
	
	public void SetTarget(float x, float y) {
		// Cleared first so a fixed point replaces any object being followed; the GameObject
		// overload sets it again afterwards.
		moveableTarget = null;
		targetLocation.transform.position = new Vector3(x, y, 0);
		if(!gameObject.activeInHierarchy)
			gameObject.SetActive(true);
	}
	
	public void SetTarget(Vector2 target) {
		SetTarget(target.x, target.y);
	}
	
	public void SetTarget(GameObject newTarget) {
		SetTarget(newTarget.transform.position.x, newTarget.transform.position.y);
		moveableTarget = newTarget;
	}
	
	void Update() {
		if(moveableTarget != null) {
			targetLocation.transform.position = moveableTarget.transform.position;
		}
		// Within 5 units the arrow sits 0.6 above the target, unrotated. Otherwise the target is
		// at least 5 away, so the direction normalised below is never zero.
		if(Mathf.Abs((targetLocation.transform.position - player.transform.position).magnitude) < 5f) {
			transform.position = targetLocation.transform.position + offset;
			transform.eulerAngles = Vector3.zero;
		}
		else {
		float xDist = targetLocation.transform.position.x - player.transform.position.x;
		float yDist = targetLocation.transform.position.y - player.transform.position.y;
		Vector2 direction = new Vector2(xDist, yDist);
		direction.Normalize();
		direction *= 1.7f;
		transform.position = new Vector3(direction.x + player.transform.position.x,
		                                                                   direction.y + player.transform.position.y, 0);
		if(direction.y > 0) {
			// Angle 180 points straight up and 0 straight down; e.g. direction (1.2, 1.2) gives
			// 180 - 45 = 135.
			transform.eulerAngles = new Vector3(0, 0, 180 - Mathf.Atan(direction.x / direction.y) * Mathf.Rad2Deg);
		}
		else if(direction.y < 0) {
			transform.eulerAngles = new Vector3(0, 0, -Mathf.Atan(direction.x / direction.y) * Mathf.Rad2Deg);
		}
		else {
			transform.eulerAngles = new Vector3(0, 0, (direction.x > 0 ? 90 : 270));
		}
		}
	}
}
