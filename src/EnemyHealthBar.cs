/*
 * Keeps a child health bar upright at a fixed offset from its parent enemy and scales its width to
 * the fraction of health left.
 */
using UnityEngine;

public class EnemyHealthBar : MonoBehaviour
{
    private Vector3 offset = new Vector3(-0.5f, 0.6f, 0);

    void Start()
    {
        // The offset is scaled by the parent's scale once, at start.
        offset.x *= transform.parent.localScale.x;
        offset.y *= transform.parent.localScale.y;
        offset.z *= transform.parent.localScale.z;
    }

    void Update()
    {
        transform.eulerAngles = new Vector3(0, 0, 0);
        transform.position = transform.parent.position + offset;
    }

    public void SetHealth(float health, float maxHealth)
    {
        // Width is health / maxHealth, so 3 of 10 health gives 0.3.
        transform.localScale = new Vector3(health / maxHealth, transform.localScale.y, transform.localScale.z);
    }
}
