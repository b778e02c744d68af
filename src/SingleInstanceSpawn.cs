/*
 * When a collider tagged Player enters this trigger, it spawns every listed marker and destroys
 * itself so it fires only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleInstanceSpawn : MonoBehaviour
{
    public List<GameObject> singleEnemySpawns;

    private void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag.Equals("Player"))
        {
            for (int i = 0; i < singleEnemySpawns.Count; i++)
            {
                singleEnemySpawns[i].GetComponent<SingleEnemySpawn>().SpawnEnemy();
            }
            Destroy(gameObject);
        }
    }
}
