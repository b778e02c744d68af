/*
 * Drives a pooled enemy's health, poison ticks, rewards and 2D movement. FixedUpdate applies
 * poison damage, then moves the enemy by whichever forced mode (charge, flee, escape) is set, or
 * else through the attached WaypointSystem. AI scripts fill that waypoint list with
 * SetWayPointsToIdle, SetWaypointsToShootingRange or SetWaypointsToTarget. SetWaypointsToTarget
 * floods a grid from WallArrayMaker with step counts from the target, then walks downhill from the
 * enemy. Deactivate pays the player, notifies doors and any owning Spawner, and plays a despawn or
 * explosion effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicEnemy : MonoBehaviour
{
    /// <summary>
    /// Added to eulerAngles in escape mode, turning the enemy to face away after LookAtPlayer has
    /// turned it toward the player.
    /// </summary>
    private Vector3 fullRotate = new Vector3(0, 0, 180);

    private GameObject player;

    private List<PoisonData> poisons = new List<PoisonData>();

    private Spawner spawner;

    public List<GameObject> doors;

    //health data
    private float maxHealth;
    private float health;
    //movement data
    private float speed;
    //money on kill
    private int moneyReward;
    //knockback
    private float shockwaveImmune;
    /// <summary>
    /// Forced movement modes, checked in FixedUpdate in the order charge, flee, escape; the first
    /// true one wins and waypoint movement is skipped.
    /// </summary>
    private bool chargePlayer;
    private bool fleePlayer;
    private bool escapePlayer;
    /// <summary>
    /// Shared scratch vector: LookAtPlayer stores its per-step move here, and SetWaypointsToTarget
    /// reuses it for the target position.
    /// </summary>
    private Vector3 diff;
    //Rough distance between waypoints
    private float increment = 0.4f;
    //pathfinding data
    private int[,] path;
    /// <summary>
    /// These hold the neighbour cell chosen by the last LocateNextDirection, in grid indices, and
    /// that cell's step count; bestRouteN of -1 means no usable neighbour was found.
    /// </summary>
    private int bestRouteX;
    private int bestRouteY;
    private int bestRouteN;

    private void Start()
    {
        // Every later use of player reads this reference, cached once at start.
        player = PlayerMove.player;
    }

    private void FixedUpdate()
    {
        //poisons
        for (int i = 0; i < poisons.Count; i++)
        {
            // Each tick applies the damage UpdatePoison returns; an expired poison is removed and
            // i is stepped back so the element shifted into its slot is not skipped.
            var currentPoison = poisons[i];
            TakeDamage(currentPoison.UpdatePoison());
            if (currentPoison.GetRemainingRepititions() <= 0)
            {
                poisons.Remove(currentPoison);
                i--;
            }
        }

        //stop knockback
        if (shockwaveImmune >= 0f)
        {
            // Counts the immunity set by ShockwaveHit down until it drops below zero, where
            // GetShockwaveImmune turns false.
            shockwaveImmune -= Time.fixedDeltaTime;
        }

        //enemy forced effects

        if (chargePlayer) //charge in a line
        {
            diff = LookAtPlayer();
            transform.position += diff;
        }
        else if (fleePlayer) //flee faced towards
        {
            diff = LookAtPlayer();
            transform.position += diff * -1f;
        }
        else if (escapePlayer) //escape facing away
        {
            diff = LookAtPlayer();
            transform.eulerAngles += fullRotate;
            transform.position += diff * -1f;
        }
        else if (gameObject.GetComponent<WaypointSystem>() != null) //waypoint movement
        {
            // Waypoint movement runs at half speed while any poison is active, matching the
            // halving in LookAtPlayer.
            gameObject.GetComponent<WaypointSystem>().MoveTowardWaypoint(poisons.Count < 1 ? speed : speed * 0.5f);
        }
    }

    /// <summary>
    /// Returns one physics step toward the player of length speed * fixedDeltaTime, halved while
    /// poisoned. It also turns the enemy so its up axis points along that step; callers add or
    /// subtract the step from the position.
    /// </summary>
    public Vector3 LookAtPlayer()
    {
        diff = (player.transform.position - transform.position).normalized * speed * Time.fixedDeltaTime;
        if (diff.y > 0)
        {
            // Z angle that points transform.up along diff: for diff (1, 1), atan(1) is 45 degrees,
            // giving -45, which turns up toward +x,+y.
            transform.eulerAngles = new Vector3(0, 0, -Mathf.Atan(diff.x / diff.y) * Mathf.Rad2Deg);
        }
        else if (diff.y < 0)
        {
            // For a downward step the same arctangent is offset by 180; diff (0, -1) gives 180,
            // facing straight down.
            transform.eulerAngles = new Vector3(0, 0, 180 - Mathf.Atan(diff.x / diff.y) * Mathf.Rad2Deg);
        }
        else
        {
            // Horizontal step, where x / y would divide by zero: 90 faces -x, 270 faces +x.
            transform.eulerAngles = new Vector3(0, 0, diff.x <= 0 ? 90 : 270);
        }
        if (poisons.Count >= 1)
        {
            diff *= 0.5f;
        }
        return diff;
    }

    /// <summary>
    /// Places a pooled disc on the enemy with its rotation and disables every MonoBehaviour on it,
    /// so the caller enables only the scripts it needs and activates the disc itself.
    /// </summary>
    public GameObject PrepareProjectile()
    {
        GameObject disc = DiscPool.current.GetPooledObject();
        disc.transform.position = transform.position;
        disc.transform.rotation = transform.rotation;
        MonoBehaviour[] components = disc.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour monoBehaviour in components)
        {
            monoBehaviour.enabled = false;
        }
        return disc;
    }

    //adds waypoint for waypointsystem
    public bool AddWaypoint(float x, float y)
    {
        // Returns WaypointSystem.AddWaypoint's result: true when appended after an active
        // waypoint, false when the list was empty and slot 0 was filled.
        return gameObject.GetComponent<WaypointSystem>().AddWaypoint(x, y);
    }

    /// <summary>
    /// Picks a random goal within idleMax on each axis and walks toward it in increment-sized axis
    /// steps. The walk stops at a solid collider other than its own circle, or once the goal is
    /// within one increment. The stopping point is pulled back toward the enemy and queued only if
    /// it lies farther than idleMin. With idleMax 5 and increment 0.4, the walk takes at most 13
    /// steps.
    /// </summary>
    public void SetWayPointsToIdle(float idleMin, float idleMax)
    {
        //Pulls strength of idle pointer to center
        float strength = Random.Range(0.6f, 0.75f);

        Vector2 currentPosition;
        currentPosition.x = transform.position.x;
        currentPosition.y = transform.position.y;

        Vector2 goalPosition;
        goalPosition.x = currentPosition.x + Random.Range(-idleMax, idleMax);
        goalPosition.y = currentPosition.y + Random.Range(-idleMax, idleMax);

        // The probe radius is three quarters of the enemy's own collider.
        float radius = gameObject.GetComponent<CircleCollider2D>().radius * 0.75f;

        for (int i = 0; i < idleMax / increment; i++)
        {
            Collider2D hit = Physics2D.OverlapCircle(currentPosition, radius);
            // The enemy's own collider, nothing, or a trigger counts as free space; anything else
            // stops the walk.
            if (hit == gameObject.GetComponent<CircleCollider2D>() || hit == null || hit.isTrigger)
            {
                if (currentPosition.x < goalPosition.x)
                {
                    currentPosition.x = currentPosition.x + increment;
                }
                if (currentPosition.x > goalPosition.x)
                {
                    currentPosition.x = currentPosition.x - increment;
                }
                if (currentPosition.y < goalPosition.y)
                {
                    currentPosition.y = currentPosition.y + increment;
                }
                if (currentPosition.y > goalPosition.y)
                {
                    currentPosition.y = currentPosition.y - increment;
                }
            }
            else
            {
                break;
            }
            if ((goalPosition - currentPosition).magnitude <= increment)
            {
                break;
            }
        }

        // Converts to an offset from the enemy, scales it by strength and converts back; a walked
        // offset of (2, 0) with strength 0.7 becomes (1.4, 0).
        currentPosition.x = currentPosition.x - transform.position.x;
        currentPosition.y = currentPosition.y - transform.position.y;

        currentPosition *= strength;

        currentPosition.x = currentPosition.x + transform.position.x;
        currentPosition.y = currentPosition.y + transform.position.y;

        //Minimum Idle requirement to merit a new pathfinding
        if ((currentPosition.x - transform.position.x) * (currentPosition.x - transform.position.x)
                + (currentPosition.y - transform.position.y) * (currentPosition.y - transform.position.y)
                > idleMin * idleMin)
        {
            // Replaces all waypoints with this single point and restarts the per-waypoint timer.
            ClearWaypoints();
            AddWaypoint(currentPosition.x, currentPosition.y);
            gameObject.GetComponent<WaypointSystem>().ResetTimePerWaypoint();
        }
    }

    /// <summary>
    /// Gathers candidate cells on the four axis lines through the player's rounded position,
    /// minDistance to maxDistance cells out. A candidate is kept only when NoBlock finds nothing
    /// between it and the player; for 3..6 that is up to 16 candidates. One of the three nearest to
    /// the enemy is picked at random, and the method returns whether a path to it was queued.
    /// </summary>
    public bool SetWaypointsToShootingRange(int minDistance, int maxDistance, int pathfindingExtension)
    {
        float x = Mathf.Round(player.transform.position.x);
        float y = Mathf.Round(player.transform.position.y);

        List<Vector2> potentialPoints = new List<Vector2>();
        Collider2D[] hits;

        for (int i = minDistance; i <= maxDistance; i++)
        {
            // Each box runs from just beside the player cell to the candidate, so a wall between
            // them rejects it.
            hits = Physics2D.OverlapAreaAll(new Vector2(x + 0.3f, y - 0.3f), new Vector2(x + i + 0.3f, y + 0.4f));
            if (NoBlock(hits))
            {
                potentialPoints.Add(new Vector2(x + i, y));
            }
            hits = Physics2D.OverlapAreaAll(new Vector2(x - 0.3f, y - 0.3f), new Vector2(x - i - 0.3f, y + 0.3f));
            if (NoBlock(hits))
            {
                potentialPoints.Add(new Vector2(x - i, y));
            }
            hits = Physics2D.OverlapAreaAll(new Vector2(x + 0.3f, y + 0.3f), new Vector2(x - 0.3f, y + i + 0.3f));
            if (NoBlock(hits))
            {
                potentialPoints.Add(new Vector2(x, y + i));
            }
            hits = Physics2D.OverlapAreaAll(new Vector2(x + 0.3f, y - 0.3f), new Vector2(x - 0.3f, y - i - 0.3f));
            if (NoBlock(hits))
            {
                potentialPoints.Add(new Vector2(x, y - i));
            }
        }
        if (potentialPoints.Count > 0)
        {
            List<Vector2> closest = new List<Vector2>();
            // Repeated nearest-by-squared-distance selection; a distance of 0 counts as unset, so
            // the first point checked becomes the starting best.
            for (int i = 0; i < 3 && potentialPoints.Count > 0; i++) //randomizes top 3 positions
            {
                int index = 0;
                float distance = 0;
                for (int j = 0; j < potentialPoints.Count; j++)
                {
                    float val = (potentialPoints[j].x - transform.position.x) * (potentialPoints[j].x - transform.position.x)
                        + (potentialPoints[j].y - transform.position.y) * (potentialPoints[j].y - transform.position.y);
                    if (val < distance || distance == 0)
                    {
                        index = j;
                        distance = val;
                    }
                }
                closest.Add(potentialPoints[index]);
                potentialPoints.RemoveAt(index);
            }

            // Random.Range with int arguments excludes the upper bound, so n indexes one of the
            // collected points.
            int n = Random.Range(0, closest.Count);

            // Target distance 0 asks for a path that ends on the chosen cell.
            if (gameObject.GetComponent<BasicEnemy>().SetWaypointsToTarget(Mathf.RoundToInt(closest[n].x), Mathf.RoundToInt(closest[n].y), 0, pathfindingExtension)) //find path
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the array is empty or every collider is this enemy's own circle collider, a
    /// trigger or tagged Player.
    /// </summary>
    public bool NoBlock(Collider2D[] colliders)
    {
        if (colliders.GetLength(0) > 0)
        {
            foreach (Collider2D collider in colliders)
            {
                if (collider != gameObject.GetComponent<CircleCollider2D>() && !collider.isTrigger && collider.gameObject.tag != "Player")
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Grid pathfinding from the rounded enemy position to cell (x, y). The grid covers both cells
    /// plus pathfindingExtension on every side: start (2, 3), target (5, 1) and extension 2 give
    /// origin (0, -1), width 8, height 7 and target index (5, 2). It is flooded with step counts
    /// from the target, then the enemy steps to its lowest neighbour up to 20 times. It returns
    /// false only when no step was found and the target is more than 1 unit away.
    /// </summary>
    public bool SetWaypointsToTarget(int x, int y, int distance, int pathfindingExtension)
    {

        int startX = Mathf.RoundToInt(transform.position.x);
        int startY = Mathf.RoundToInt(transform.position.y);

        int mapOriginX = (x >= startX ? startX : x) - pathfindingExtension;
        int mapOriginY = (y >= startY ? startY : y) - pathfindingExtension;

        int mapWidth = (x - startX <= 0 ? startX - x : x - startX) + pathfindingExtension * 2 + 1;
        int mapHeight = (y - startY <= 0 ? startY - y : y - startY) + pathfindingExtension * 2 + 1;

        // Local grid for that rectangle, indexed as [x - mapOriginX, y - mapOriginY].
        path = WallArrayMaker.current.GetWalls(mapOriginX, mapOriginY, mapWidth, mapHeight);

        AddValueToPath(1, x - mapOriginX, y - mapOriginY);

        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                // Cells the flood never reached still hold 0; marking them -1 makes
                // ReplaceBestRoute ignore them.
                if (path[i, j] == 0)
                {
                    path[i, j] = -1;
                }
            }
        }

        List<Vector2> routeList = new List<Vector2>();
        bestRouteN = -1;

        // Each pass moves the virtual start to the chosen neighbour; with distance 0 the loop ends
        // on the target cell, whose count is 1.
        for (int i = 0; (bestRouteN > 1 + distance || bestRouteN == -1) && i < 20; i++)
        {
            LocateNextDirection(startX - mapOriginX, startY - mapOriginY);
            if (bestRouteN == -1)
            {
                break;
            }
            routeList.Add(new Vector2(bestRouteX + mapOriginX, bestRouteY + mapOriginY));
            startX = bestRouteX + mapOriginX;
            startY = bestRouteY + mapOriginY;
        }
        diff = new Vector3(x, y, 0);
        if (routeList.Count == 0)
        {
            // With no step found, a target within one unit counts as reached, so the waypoints are
            // cleared and true is returned.
            if ((diff - transform.position).sqrMagnitude > 1)
            {
                return false;
            }
        }
        ClearWaypoints();
        for (int i = 0; i < routeList.Count; i++)
        {
            AddWaypoint(routeList[i].x, routeList[i].y);
        }
        return true;
    }

    //adds values onto pathfinding array, values hit by ever increasing numbers via recursion
    private void AddValueToPath(int n, int x, int y)
    {
        //only value if in bounds of map array
        if (x <= path.GetUpperBound(0) && y <= path.GetUpperBound(1) && x >= 0 && y >= 0)
        {
            //only replace value if larger than the entry to be added
            if (path[x, y] > n || path[x, y] == 0)
            {
                // A cell is rewritten only when n is smaller than its count or it is unvisited.
                // Each cell therefore ends with its shortest 4-neighbour step count from the
                // target, and recursion stops where nothing improves.
                path[x, y] = n;
                AddValueToPath(n + 1, x - 1, y);
                AddValueToPath(n + 1, x + 1, y);
                AddValueToPath(n + 1, x, y - 1);
                AddValueToPath(n + 1, x, y + 1);
            }
        }
    }

    //determines waypoint by determing direction to move to greatest value
    private void LocateNextDirection(int x, int y)
    {
        // Resets the shared best before checking the four neighbours in the order +x, -x, +y, -y;
        // on equal counts the first one checked wins.
        bestRouteX = 0;
        bestRouteY = 0;
        bestRouteN = -1;

        ReplaceBestRoute(x + 1, y);
        ReplaceBestRoute(x - 1, y);
        ReplaceBestRoute(x, y + 1);
        ReplaceBestRoute(x, y - 1);
    }

    //replaces best route with given coordinates if data is valid
    private void ReplaceBestRoute(int x, int y)
    {
        if (x <= path.GetUpperBound(0) && y <= path.GetUpperBound(1) && x >= 0 && y >= 0 && path[x, y] != -1)
        {
            // Keeps the smallest step count, which is the neighbour closest to the target.
            if (path[x, y] < bestRouteN || bestRouteN == -1)
            {
                bestRouteX = x;
                bestRouteY = y;
                bestRouteN = path[x, y];
            }
        }
    }

    public void ClearWaypoints()
    {
        gameObject.GetComponent<WaypointSystem>().ClearWaypoints();
    }

    public List<Waypoint> GetWaypoints()
    {
        return gameObject.GetComponent<WaypointSystem>().GetWaypoints();
    }

    //add a poison effect
    public void AddPoison(float damage, float timeInterval, int repititions)
    {
        // Each call adds a separate poison, so several can tick at once in FixedUpdate.
        poisons.Add(new PoisonData(damage, timeInterval, repititions));
    }

    //sets max health and resets health
    public void SetMaxHealth(float maxHealth)
    {
        // Also restores full health and spawns a pooled effect playing "Spawn" that follows this
        // enemy through its guide field.
        this.maxHealth = maxHealth;
        SetHealth(maxHealth);
        GameObject effect = EffectsPool.current.GetPooledObject();
        effect.SetActive(true);
        effect.GetComponent<Animator>().SetTrigger("Spawn");
        effect.GetComponent<EffectControl>().guide = gameObject;
    }

    //manually sets health, changes health bar as well
    public void SetHealth(float health)
    {
        this.health = health;
        // Keeps the child health bar's width in step with every health change.
        GetComponentInChildren<EnemyHealthBar>().SetHealth(health, maxHealth);
    }

    //takes damage, apply to health
    public void TakeDamage(float damage)
    {
        SetHealth(health - damage);
        if (health <= 0)
        {
            Deactivate();
        }
    }

    //deactivates enemy
    public void Deactivate()
    {
        // Clears poisons, pays the reward and notifies each live door; the door list is then
        // cleared so a later Deactivate cannot notify those doors again.
        poisons.Clear();
        player.GetComponent<PlayerStats>().AddMoney(moneyReward);
        //unlock next doors
        if (doors.Count > 0)
        {
            for (int i = 0; i < doors.Count; i++)
            {
                if (doors[i] != null)
                {
                    doors[i].GetComponent<Door>().ConditionMet();
                }
            }
            doors.Clear();
        }
        //specific conditions
        if (spawner != null)
        {
            // Tells the owning Spawner one of its enemies is gone and drops the link, so it is
            // reported only once.
            spawner.GetComponent<Spawner>().enemyDeactivated();
            spawner = null;
        }
        // A spawner that is itself an enemy stays active so its Update can wait for its spawned
        // enemies to reach zero; only its first two children are hidden.
        if (gameObject.GetComponent<Spawner>() != null)
        {
            gameObject.GetComponent<Spawner>().destroyed();
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
        SoundEffects.current.disarmEnemy.Play();

        // FragmenterAI enemies end with an explosion sound and effect; others get the "Despawn"
        // effect at the same spot.
        if (gameObject.GetComponent<FragmenterAI>() != null)
        {
            SoundEffects.current.explosion.Play();
            GameObject effect = EffectsPool.current.GetPooledObject();
            effect.SetActive(true);
            effect.GetComponent<Animator>().SetTrigger("Explosion");
            effect.transform.position = transform.position;
        }
        else
        {
            GameObject effect = EffectsPool.current.GetPooledObject();
            effect.SetActive(true);
            effect.GetComponent<Animator>().SetTrigger("Despawn");
            effect.transform.position = transform.position;
        }
    }

    //knockback behavior
    public void ShockwaveHit()
    {
        // Grants 0.4 seconds of immunity, counted down in FixedUpdate.
        shockwaveImmune = 0.4f;
    }

    public bool GetShockwaveImmune()
    {
        return shockwaveImmune >= 0f;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public void SetChargePlayer(bool chargePlayer)
    {
        this.chargePlayer = chargePlayer;
    }

    public void SetFleePlayer(bool fleePlayer)
    {
        this.fleePlayer = fleePlayer;
    }
    public void SetEscapePlayer(bool escapePlayer)
    {
        this.escapePlayer = escapePlayer;
    }

    public void SetDoors(List<GameObject> doors)
    {
        this.doors = doors;
    }

    public void SetSpawner(Spawner spawner)
    {
        this.spawner = spawner;
    }

    public void SetMoneyReward(int moneyReward)
    {
        this.moneyReward = moneyReward;
    }
}
