/*
 * Forwards SetImmortal and SetMortal to the referenced WeaponOnWall, so another object can toggle
 * its collider.
 */
using UnityEngine;

public class WeaponOnWallOperator : MonoBehaviour
{
    public WeaponOnWall weaponOnWall;

    public void SetImmortal()
    {
        weaponOnWall.SetImmortal();
    }
    public void SetMortal()
    {
        weaponOnWall.SetMortal();
    }
}
