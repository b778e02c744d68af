using UnityEngine;

//basic structure for any enemy that shoots
public abstract class ShooterAI : EnemyAI
{
    //time between shots
    protected float shootingInterval;

    //time till next shot
    protected float shootingTime;

    //speed of disc
    protected float discSpeed;

    //Odds of shooting at a new target
    protected int baseRetargetRate;
    protected int chanceOfRetarget;
    protected int retargetIncrease;

    /// <summary>
    /// Attacks only when the player shares exactly one rounded axis with the enemy and the straight
    /// box between them is clear. Otherwise it plans a new hunt.
    /// </summary>
    protected override void HuntEnd()
    {
        //If the distance between player and enemy is on a horizontal or vertical axis.
        if (Mathf.RoundToInt(player.transform.position.x) == Mathf.RoundToInt(transform.position.x)
            ^ Mathf.RoundToInt(player.transform.position.y) == Mathf.RoundToInt(transform.position.y))
        {

            //check for obstructions between the player and enemy
            Collider2D[] hits = Physics2D.OverlapAreaAll(new Vector2(transform.position.x, transform.position.y), new Vector2(player.transform.position.x, player.transform.position.y));
            if (gameObject.GetComponent<BasicEnemy>().NoBlock(hits))
            {
                ToAttack();
                return;
            }
        }
        ToHunt();
    }

    protected virtual void Shoot()
    {
        GameObject prep = gameObject.GetComponent<BasicEnemy>().PrepareProjectile();
        prep.GetComponent<EnemyDisc>().enabled = true;
        //Shoot towards where player is at set time interval
        prep.GetComponent<EnemyDisc>().SetDamage(damage);
        prep.GetComponent<EnemyDisc>().SetSpeed(discSpeed);
        // Starts half a unit in front of the enemy so the disc does not start inside its own body.
        prep.transform.position += transform.up * 0.5f;
        prep.SetActive(true);
    }

    protected override void ToHunt()
    {
        // Prefers spots 3 to 6 tiles from the player along an axis; failing that it goes back to
        // idle.
        if (state != EnemyState.ForceIdle && gameObject.GetComponent<BasicEnemy>().SetWaypointsToShootingRange(3, 6, pathfindingExtension))
        {
            state = EnemyState.Hunt;
            CancelInvoke();
            Invoke("ToIdle", agressiveCoolDown);
        }
        else
        {
            ToIdle();
        }
    }

    protected override void ToAttack()
    {
        if (state != EnemyState.ForceIdle)
        {
            gameObject.GetComponent<BasicEnemy>().LookAtPlayer();
            // The first shot comes 0.1 seconds after the attack starts.
            shootingTime = 0.1f;
            chanceOfRetarget = baseRetargetRate;
            state = EnemyState.Attack;
            CancelInvoke();
        }
    }
}
