using System.Collections.Generic;
using UnityEngine;

public class WaypointSystem : MonoBehaviour
{
    private Vector3 diff;
    //time limit on every waypoints
    private float timePerWaypoint = 2.5f;
    //sets up a waypoint array
    private int maxWaypoints = 20;
    /// <summary>
    /// Fixed pool of 20 entries, reused in place. The active waypoints are kept at the front in
    /// order, with the first one as the current target.
    /// </summary>
    private List<Waypoint> pooledWaypoints = new List<Waypoint>();
    //enables the time limit behavior described above
    public bool timeLimit;
    //automatically snaps objects to the discovered waypoint when destinaton is reached
    public bool autoPosition;

    private void Awake()
    {
        //sets up the waypoint array
        for (int i = 0; i < maxWaypoints; i++)
        {
            pooledWaypoints.Add(new Waypoint(0, 0, false));
        }
    }

    //This is set to move the object that is attached to this script
    public void MoveTowardWaypoint(float speed)
    {
        if (timeLimit)
        {
            // The timer only counts down while a waypoint limit is on.
            timePerWaypoint -= Time.fixedDeltaTime;
        }

        //checks if theres active waypoints
        if (pooledWaypoints[0].active)
        {
            //get vector of where it has to move to reach waypoint
            Vector3 waypointToMoveTo = new Vector3(pooledWaypoints[0].x, pooledWaypoints[0].y, 0);
            diff = (waypointToMoveTo - transform.position).normalized * speed * Time.fixedDeltaTime;
            //then move based on that vector
            transform.position += diff;

            //then turn to face based on the vector it is moving towards
            if (diff.y > 0)
            {
                transform.eulerAngles = new Vector3(0, 0, -Mathf.Atan(diff.x / diff.y) * Mathf.Rad2Deg);
            }
            else if (diff.y < 0)
            {
                transform.eulerAngles = new Vector3(0, 0, 180 - Mathf.Atan(diff.x / diff.y) * Mathf.Rad2Deg);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, diff.x <= 0 ? 90 : 270);
            }

            //when reach waypoint,
            if ((waypointToMoveTo - transform.position).magnitude < 0.1 || (timePerWaypoint <= 0 && timeLimit))
            {
                if (autoPosition)
                {
                    transform.position = waypointToMoveTo;
                }
                if (timeLimit)
                {
                    timePerWaypoint = 2.5f;
                }
                pooledWaypoints[0].active = false;
                // The used entry is moved to the back so the next waypoint becomes the first.
                pooledWaypoints.Add(pooledWaypoints[0]);
                pooledWaypoints.RemoveAt(0);
            }
        }
    }

    //adds waypoint to the end of all active waypoints
    public bool AddWaypoint(float x, float y)
    {
        for (int i = maxWaypoints - 1; i >= 0; i--)
        {
            if (pooledWaypoints[i].active)
            {
                if (i + 1 < maxWaypoints)
                {
                    pooledWaypoints[i + 1].x = x;
                    pooledWaypoints[i + 1].y = y;
                    pooledWaypoints[i + 1].active = true;
                }
                return true;
            }
        }
        pooledWaypoints[0].x = x;
        pooledWaypoints[0].y = y;
        pooledWaypoints[0].active = true;
        return false;
    }

    //deletes all waypoints
    public void ClearWaypoints()
    {
        for (int i = 0; i < maxWaypoints; i++)
        {
            pooledWaypoints[i].active = false;
        }
    }

    //returns the waypoint list
    public List<Waypoint> GetWaypoints()
    {
        return pooledWaypoints;
    }

    public void ResetTimePerWaypoint()
    {
        timePerWaypoint = 2.5f;
    }
}
