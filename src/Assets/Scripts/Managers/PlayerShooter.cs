/*
 * Fires the current weapon while fire is held, at most once per weapon.rate seconds, spawning the
 * bullet for Statisctic.weaponLevel at LookAtArrows' pointer. ChangeWeapon picks a weapon from
 * PlayerWeapon by index and stores it in Statisctic so it carries between levels. It then updates
 * the recoil time, level display and avatar.
 */
using UnityEngine;

public class PlayerShooter : MonoBehaviour
{
    public LookAtArrows lookAtArrows;
    public WeaponLevelInfo weaponLevelInfo;

    public int currentWeapon;

    PlayerWeapon playerWeapon;
    Weapon weapon;
    float timeFromLastShot;

    /// <summary>
    /// Fetched in Awake because Start calls ChangeWeapon, which needs it.
    /// </summary>
    void Awake()
    {
        playerWeapon = GetComponent<PlayerWeapon>();
    }

    void Start()
    {
        ChangeWeapon(Statisctic.weapon);
    }

    public void ChangeWeapon(int _number)
    {
        currentWeapon = _number;
        Statisctic.weapon = _number;
        weapon = playerWeapon.weapons[_number];
        lookAtArrows.SetRecoilTimes(weapon.recoilTime);
        weaponLevelInfo.SetWeaponLevel(Statisctic.weaponLevel);
        Manager.weaponAvatar.ChangeAvatar(weapon.avatar);
    }

    void Shoot()
    {
        //The pointer turns with the aim; facing left mirrors it
        Vector3 angles = lookAtArrows.pointer.eulerAngles;
        if (transform.localScale.x < 0)
        {
            // Mirrors the angle for a flipped sprite: a pointer at 30 degrees while facing left
            // fires at 150 degrees.
            angles.z = 180f - angles.z;
        }
        Instantiate(weapon.bullets[Statisctic.weaponLevel - 1], lookAtArrows.pointer.position, Quaternion.Euler(angles));
        lookAtArrows.SetRecoilOn();
    }

    //Fires once LookAtArrows has set this frame's aim
    void LateUpdate()
    {
        if (Manager.GetPauseState())
        {
            return;
        }

        // The timer keeps counting while fire is released but stops during a pause, so the first
        // press after a wait fires at once.
        timeFromLastShot += Time.deltaTime;
        if (ControlManager.controlManager.GetKeyFire() && timeFromLastShot >= weapon.rate)
        {
            timeFromLastShot = 0f;
            Shoot();
        }
    }
}
