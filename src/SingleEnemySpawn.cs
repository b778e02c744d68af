/*
 * Turns a pooled enemy into the configured enemy at this marker's position and pose, then destroys
 * the marker so it spawns only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleEnemySpawn : MonoBehaviour
{
    public string enemyScriptName;
    public Sprite enemySprite;
    public List<GameObject> doors;

    public void SpawnEnemy()
    {
        GameObject enemy = EnemyPool.current.GetPooledObject();
        enemy.transform.position = transform.position;
        enemy.transform.rotation = transform.rotation;
        MonoBehaviour[] components = enemy.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour component in components)
        {
            // Removes every script except the three shared ones, matched by type name, before
            // adding the AI named by enemyScriptName.
            if (component.GetType().ToString() != "BasicEnemy" 
                && component.GetType().ToString() != "WaypointSystem" 
                && component.GetType().ToString() != "EnemyHealthBar")
            {
                Destroy(component);
            }
        }
        enemy.AddComponent(enemyScriptName);
        // BasicEnemy.Deactivate notifies these doors when this enemy dies.
        enemy.GetComponent<BasicEnemy>().SetDoors(doors);
        enemy.GetComponent<SpriteRenderer>().sprite = enemySprite;
        enemy.SetActive(true);
        Destroy(gameObject);
    }
}
