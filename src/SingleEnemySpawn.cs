using System.Collections.Generic;
using UnityEngine;

public class SingleEnemySpawn : MonoBehaviour
{
    public string enemyScriptName;
    public Sprite enemySprite;
    public List<GameObject> doors;

    public void SpawnEnemy()
    {
        GameObject gameObject = EnemyPool.current.GetPooledObject();
        gameObject.transform.position = transform.position;
        gameObject.transform.rotation = transform.rotation;
        MonoBehaviour[] components = gameObject.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour component in components)
        {
            // Only the shared core scripts are kept; the old behaviour script is removed so the
            // pooled enemy can take a new type by class name.
            if (component.GetType().ToString() != "BasicEnemy" 
                && component.GetType().ToString() != "WaypointSystem" 
                && component.GetType().ToString() != "EnemyHealthBar")
            {
                Destroy(component);
            }
        }
        gameObject.AddComponent(enemyScriptName);
        gameObject.GetComponent<BasicEnemy>().SetDoors(doors);
        gameObject.GetComponent<SpriteRenderer>().sprite = enemySprite;
        gameObject.SetActive(true);
        // One use only: the marker is removed after spawning.
        Destroy(base.gameObject);
    }
}
