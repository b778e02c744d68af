/*
 * Fires boss projectiles from this object's position and facing, taking them from EnemyBombPool or
 * DiscPool.
 */
using UnityEngine;

public class BossShooter : MonoBehaviour {
	
	public void ShootBomb(){
		GameObject tempDisc = EnemyBombPool.current.GetPooledObject();
		tempDisc.transform.position = transform.position;
		tempDisc.transform.rotation = transform.rotation;
		// The 0.7-unit offset runs along the rotated up axis, so it is applied after the rotation
		// is copied.
		tempDisc.transform.position += tempDisc.transform.up.normalized * 0.7f;
		tempDisc.SetActive(true);
	}
	
	public void ShootEnemyDisc(){
		GameObject tempDisc = DiscPool.current.GetPooledObject();
		tempDisc.transform.position = transform.position;
		tempDisc.transform.rotation = transform.rotation;
		tempDisc.transform.position += tempDisc.transform.up.normalized * 0.7f;
		MonoBehaviour[] components = tempDisc.GetComponents<MonoBehaviour>();
		// Every behaviour is disabled before activation, so only EnemyDisc receives OnEnable and
		// passes its enabled check when the object turns on.
		foreach(MonoBehaviour component in components){
			component.enabled = false;
		}
		tempDisc.GetComponent<EnemyDisc>().enabled = true;
		tempDisc.GetComponent<EnemyDisc>().SetDamage(10f);
		tempDisc.GetComponent<EnemyDisc>().SetSpeed(11f);
		tempDisc.SetActive(true);
	}
}
