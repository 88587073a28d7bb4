using UnityEngine;

public class PlayerShooter : MonoBehaviour
{
    public int currentWeapon;

    public void ChangeWeapon(int _number)
    {
        currentWeapon = _number;
        Statisctic.weapon = _number;
    }
}
