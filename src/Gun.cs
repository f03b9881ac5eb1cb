/*
 * Fires bullets while the Fire input is held. The input callbacks only set or clear a flag,
 * FixedUpdate calls Shoot every physics step while it is set, and Shoot spawns a Bullet at
 * shotPoint only once the cooldown counted down by Update has run out. Each new bullet gets the
 * current damage plus bonus, speed, range and facing, which other objects tune through the Change
 * and Set methods and SwitchFlip.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Gun : MonoBehaviour
{
    [Header("Properties")]
    [SerializeField] private float cooldownTime;
    [SerializeField] private int damage;
    [SerializeField] private float range;
    [SerializeField] private float bulletSpeed;
    [SerializeField] private float offset;

    [Header("Other")]
    [SerializeField] private GameObject bullet;
    [SerializeField] Transform shotPoint;

    private InputAction fireAction;

    int bonusDamage;
    bool flipped;
    float cooldown;

    bool isClicked;

    void Start()
    {
        flipped = false;

        fireAction = InputSystem.actions.FindAction("Fire");

        fireAction.performed += OnFire;
        fireAction.canceled += OnStopFire;
    }

    void OnDestroy()
    {
        fireAction.performed -= OnFire;
        fireAction.canceled -= OnStopFire;
    }

    public void SetBonusDamage(int val) { bonusDamage = val; }

    private void FixedUpdate()
    {
        if (isClicked) { Shoot(); }
    }

    public void SwitchFlip()
    {
        flipped = !flipped;
    }

    public void OnFire(InputAction.CallbackContext ctx)
    {
        isClicked = true;
    }

    public void OnStopFire(InputAction.CallbackContext ctx)
    {
        isClicked = false;
    }

    public void Shoot()
    {
        if (cooldown > 0) { return; }

        // Holding this perk blocks firing entirely, and the cooldown is not restarted.
        if (PlayerInit.instance.ContainsPerk("Антон Чигур")) return;

        GameObject bulletGO = Instantiate(bullet, shotPoint.position, shotPoint.rotation);

        Bullet b = bulletGO.GetComponent<Bullet>();
        BulletInit(b);

        // Restarting the cooldown here puts the next shot at least cooldownTime seconds later,
        // however often FixedUpdate runs.
        cooldown = cooldownTime;
    }

    void BulletInit(Bullet bullet)
    {

        bullet.BulletInit(damage + bonusDamage, bulletSpeed, range, flipped);
    }

    public void ChangeCooldown(float val)
    {
        cooldownTime += val;

        // Floor of 0.2 seconds: from 0.5, ChangeCooldown(-0.4) gives 0.1, which is raised to 0.2.
        if (cooldownTime <= 0.2f)
        {
            cooldownTime = 0.2f;
        }
    }

    public void ChangeBulletSpeed(float val)
    {
        bulletSpeed += val;
    }

    public void ChangeRange(float val)
    {
        range += val;
    }

    public void ChangeDamage(int val)
    {
        damage += val;
    }

    private void Update()
    {
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
    }
}
