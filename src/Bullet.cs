/*
 * Moves a projectile each frame along its local up axis, reversed when flipped, and removes it
 * when it touches a collider on the solid layers, applying damage first if that collider has an
 * EnemyHealth. Gun calls BulletInit right after instantiating it, before Start reads range as the
 * lifetime in seconds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private bool enemyBullet;
    [SerializeField] private LayerMask whatIsSolid;

    private float bulletSpeed;
    private float range;
    private int damage;
    private bool flipped = true;

    void Start()
    {
        // range is a delay in seconds here, so a clamped range of 0 schedules removal with no
        // delay.
        Invoke("DestroyBullet", range);
    }

    void Update()
    {
        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, transform.up, 0, whatIsSolid);

        if (hitInfo.collider != null)
        {
            if (hitInfo.collider.GetComponent<EnemyHealth>() != null)
            {
                hitInfo.collider.GetComponent<EnemyHealth>().TakeDamage(damage);
            }
            DestroyBullet();
        }

        if (!flipped)
        {
            transform.Translate(Vector2.up * bulletSpeed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector2.up * bulletSpeed * Time.deltaTime * -1);
        }
    }

    public void DestroyBullet()
    {
        Destroy(gameObject);
    }

    public void BulletInit(int damageVal, float speedVal, float rangeVal, bool flip)
    {
        damage = damageVal;
        // Negative inputs are clamped to 0, so a speed of -3 leaves the bullet standing still.
        if (damage < 0)
        {
            damage = 0;
        }
        bulletSpeed = speedVal;
        if (bulletSpeed < 0)
        {
            bulletSpeed = 0;
        }
        range = rangeVal;
        if (range < 0)
        {
            range = 0;
        }
        flipped = flip;
    }

}
