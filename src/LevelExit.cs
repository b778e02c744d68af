using UnityEngine;

/// <summary>
/// The level's exit port: the player stepping in ends the level as passed, once.
/// </summary>
public class LevelExit : MonoBehaviour {

	public int level;
	private bool used;

	void OnTriggerEnter2D(Collider2D hit){
		if(!used && hit.gameObject.tag.Equals("Player")){
			used = true;
			GameControl.current.EndLevel(level, hit.gameObject.GetComponent<PlayerStats>().GetMoney(), false);
		}
	}
}
