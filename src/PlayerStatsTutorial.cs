/*
 * Tutorial variant of the player stats with the same damage rules, except that a landed hit sets
 * tutorial progress to 30 and death calls EndLevel with 0 instead of 1.
 */
using UnityEngine;

public class PlayerStatsTutorial : PlayerStats {

	public GameObject tutorialControl;

	public override void TakeDamage(float damage, bool poison) {
		if(damage < 0) {
			health -= damage;
		} else if(shieldTime <= 0 || poison) {
			health -= damage * damageInRatio;
			tutorialControl.GetComponent<TutorialControl>().SetTutorialProgress(30);
		}
		
		if(health <= 0) {
			GameControl.current.EndLevel(0, money, true);
		}
		
		if(health > GameControl.current.GetMaxHealth()) {
			health = GameControl.current.GetMaxHealth();
		}
	}
}
