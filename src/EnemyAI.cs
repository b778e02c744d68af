using UnityEngine;

//basic organization for enemy ai
public abstract class EnemyAI : MonoBehaviour
{
    //required information for any AI
    protected GameObject player;
    protected EnemyState state;

    private float forceIdleTime;
    private float timeToNewWaypoint;
    //Idle targeting range
    protected float idleMin = 0.8f;
    protected float idleMax = 5;
    //Time between new idle points
    protected float idleTimeMin = 0.75f;
    protected float idleTimeMax = 2;

    //maximum targeting range
    protected float agroRange = 5f;
    //sidestepping blockages
    protected int pathfindingExtension = 2;
    //agrotimer
    protected float agressiveCoolDown = 1f;

    //melee damage
    protected float damage = 1f;

    //Default behavior
    private void Update()
    {
        // ForceIdle and Idle share the same code; ForceIdle only blocks hunting until its timer
        // runs out and it turns into Idle.
        switch (state)
        {
            case EnemyState.ForceIdle:
            case EnemyState.Idle:
                //Force Idle timer
                if (forceIdleTime > 0)
                {
                    forceIdleTime -= Time.deltaTime;
                }
                else
                {
                    state = EnemyState.Idle;
                }
                //Idle Waypoint timer
                if (timeToNewWaypoint > 0)
                {
                    timeToNewWaypoint -= Time.deltaTime;
                }
                else
                {
                    // Requires a BasicEnemy with a WaypointSystem on the same object.
                    gameObject.GetComponent<BasicEnemy>().SetWayPointsToIdle(idleMin, idleMax);
                    timeToNewWaypoint = Random.Range(idleTimeMin, idleTimeMax);
                }
                //look for player
                Vector3 diff = player.transform.position - transform.position;
                if (state != EnemyState.ForceIdle && diff.magnitude < agroRange)
                {
                    ToHunt();
                }
                // ToHunt may already have changed the state, but Idle still runs for this frame.
                Idle();
                break;

            case EnemyState.Hunt:
                //reset agro timer if close enough
                if ((player.transform.position - transform.position).magnitude < agroRange)
                {
                    // Each frame the player stays in range pushes the return to idle back by
                    // agressiveCoolDown seconds.
                    CancelInvoke();
                    Invoke("ToIdle", agressiveCoolDown);
                }
                //check if it reached destination
                if (gameObject.GetComponent<BasicEnemy>().GetWaypoints()[0].active == false)
                {
                    HuntEnd();
                }
                Hunt();
                break;

            case EnemyState.Attack:
                Attack();
                break;

            case EnemyState.Flee:
                Flee();
                break;

            default:
                break;
        }
    }

    //Go to Force idle for periods of time away from "idle"
    protected virtual void ToForceIdle()
    {
        gameObject.GetComponent<BasicEnemy>().SetChargePlayer(false);
        gameObject.GetComponent<BasicEnemy>().SetFleePlayer(false);
        gameObject.GetComponent<BasicEnemy>().SetEscapePlayer(false);
        state = EnemyState.ForceIdle;
        // Cancels any pending ToIdle so it cannot end the forced idle early.
        CancelInvoke();
        forceIdleTime = 3f;
    }

    //called when it loses track of the player
    protected virtual void ToIdle()
    {
        gameObject.GetComponent<BasicEnemy>().SetChargePlayer(false);
        gameObject.GetComponent<BasicEnemy>().SetFleePlayer(false);
        gameObject.GetComponent<BasicEnemy>().SetEscapePlayer(false);
        state = EnemyState.Idle;
        CancelInvoke();
    }

    //called when it finds the player
    protected virtual void ToHunt()
    {

    }

    //called once it is in position to attack
    protected virtual void ToAttack()
    {

    }

    //called when it starts fleeing
    protected virtual void ToFlee()
    {

    }
    //idle behavior
    protected virtual void Idle()
    {

    }

    //select a way to get in melee range
    protected virtual void Hunt()
    {

    }

    //code after hunting ends
    protected virtual void HuntEnd()
    {

    }

    //what to do during attack
    protected virtual void Attack()
    {

    }

    //what to do during flee
    protected virtual void Flee()
    {

    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
