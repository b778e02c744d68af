using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    //spawns enemies in random spots within the bounds around the spawner
    private GameObject player;

    public string enemyScriptName; //class name for the enemy to spawn
    public Sprite enemySprite;
    public float spawnInterval; //time between spawns
    public int maxCount;        //maximum spawns
    /// <summary>
    /// Spawns happen only while the player is closer than this.
    /// </summary>
    public float spawnRange; //minimum player distance for spawns to happen
    public Vector2 lowerBound;  //spawn area of location
    public Vector2 upperBound;
    public float health;

    public int moneyReward;     //killing bodicheas spwaner grants this amount

    public List<GameObject> doors;

    //normal gameplay
    private float spawnTimeLeft;
    private float currentInterval;

    private bool broken;
    private int enemyCount; //number of spawned enemies, decreased after a despawn

    private void Start()
    {
        //components
        player = PlayerMove.player;

        //stats
        gameObject.GetComponent<BasicEnemy>().SetMaxHealth(health);
        gameObject.GetComponent<BasicEnemy>().SetMoneyReward(moneyReward);
        spawnTimeLeft = spawnInterval;
        currentInterval = spawnInterval;
    }

    private void Update()
    {
        Vector3 diff = player.transform.position - transform.position;

        //When player is close
        if (diff.magnitude < spawnRange && !broken)
        {
            //spawn tracker
            spawnTimeLeft -= Time.deltaTime;

            //spawn a bodichea after a set interval
            if (spawnTimeLeft < 0)
            {
                //randomized spawn location
                float randomX = Random.Range(lowerBound.x, upperBound.x) + transform.position.x;
                float randomY = Random.Range(lowerBound.y, upperBound.y) + transform.position.y;

                // A blocked spot or a full count skips the spawn, but the timer stays below zero,
                // so another position is tried next frame.
                if (OnlyContainsTriggers(Physics2D.OverlapCircleAll(new Vector2(randomX, randomY), 0.5f))
                    && enemyCount < maxCount)
                {
                    //spawn bodichea
                    GameObject enemy = EnemyPool.current.GetPooledObject();
                    enemy.transform.position = new Vector3(randomX, randomY, 0);
                    enemy.transform.rotation = transform.rotation;
                    MonoBehaviour[] components = enemy.GetComponents<MonoBehaviour>();
                    foreach (MonoBehaviour component in components)
                    {
                        if (component.GetType().ToString() != "BasicEnemy"
                            && component.GetType().ToString() != "WaypointSystem"
                            && component.GetType().ToString() != "EnemyHealthBar")
                        {
                            Destroy(component);
                        }
                    }
                    enemy.AddComponent(enemyScriptName);
                    enemy.GetComponent<SpriteRenderer>().sprite = enemySprite;
                    enemy.GetComponent<BasicEnemy>().SetSpawner(this);
                    enemy.SetActive(true);
                    //track
                    enemyCount += 1;
                    // Each spawn makes the next wait 1.5 times longer; the interval then falls
                    // back to spawnInterval at a quarter of real time.
                    currentInterval *= 1.5f;
                    spawnTimeLeft = currentInterval;
                }
            }
        }

        if (currentInterval > spawnInterval)
        {
            currentInterval -= Time.deltaTime * 0.25f;
        }
        else
        {
            currentInterval = spawnInterval;
        }

        // Doors open and the object goes away only after every enemy it spawned has been defeated.
        if (broken && enemyCount == 0)
        {
            if (doors.Count > 0)
            {
                for (int i = 0; i < doors.Count; i++)
                {
                    doors[i].GetComponent<Door>().ConditionMet();
                }
            }
            Destroy(gameObject);
        }
    }

    //Only spawn when not in the way of a wall
    private bool OnlyContainsTriggers(Collider2D[] colliders)
    {
        if (colliders.GetLength(0) > 0)
        {
            foreach (Collider2D collider in colliders)
            {
                if (!collider.isTrigger)
                {
                    return false;
                }
            }
        }
        return true;
    }

    //if killed, decrease tracking
    public void enemyDeactivated()
    {
        // Called by BasicEnemy.Deactivate once per spawned enemy, which then drops its reference.
        enemyCount--;
    }

    public void destroyed()
    {
        broken = true;
        gameObject.GetComponent<SpriteRenderer>().sprite = null;
        // The collider is removed so a broken spawner no longer blocks movement or takes hits.
        Destroy(gameObject.GetComponent<BoxCollider2D>());
    }
}
