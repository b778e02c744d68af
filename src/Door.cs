/*
 * Removes a door once ConditionMet has been called conditionsToUnlock times. It clears the door's
 * grid cell and can also show a message and move or hide the objective arrow.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public GameObject player;
	public int conditionsToUnlock;
	public string optionalMessage;
	public bool optionalDisableArrow;
	public Vector2 optionalObjectiveArrowLocation;
	protected int conditionsMet;
	
	public virtual void ConditionMet(){
		conditionsMet++;
		if(conditionsMet >= conditionsToUnlock){
			GameObject.Destroy(gameObject);
			WallArrayMaker.current.BreakBox(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y));
			if(optionalMessage != null && player != null){
				player.GetComponent<PlayerStats>().SetMessage(optionalMessage);
			}
			if(optionalDisableArrow == true){
				ObjectiveArrow.current.gameObject.SetActive(false);
			}else if(optionalObjectiveArrowLocation.x != 0f || optionalObjectiveArrowLocation.y != 0f){
				ObjectiveArrow.current.SetTarget(optionalObjectiveArrowLocation);
			}
		}
	}
}
