/*
 * Picks up weapon bonuses on trigger contact, updates the weapon and level carried in Statisctic,
 * switches PlayerShooter to the weapon, and plays the level-up sound when asked.
 */
using UnityEngine;

public class PlayerBonus : MonoBehaviour
{
    public AudioSource levelUpSound;

    PlayerShooter playerShooter;

    void Start()
    {
        playerShooter = GetComponent<PlayerShooter>();
    }

    public void PlayLevelUp()
    {
        levelUpSound.Play();
    }

    //Takes a dropped weapon: the same weapon again raises its level, up to 3
    void OnTriggerEnter2D(Collider2D other)
    {
        Bonus bonus = other.GetComponent<Bonus>();
        // Without the eaten flag, a second collider touching in the same frame would take the
        // bonus again, because Destroy happens only at the end of the frame.
        if (bonus == null || bonus.alreadyEaten)
        {
            return;
        }
        bonus.alreadyEaten = true;
        Destroy(bonus.transform.parent.gameObject);

        // The level rises only for the same weapon. For example, weapon 4 at level 3 picking up 4
        // stays at 3, while a different weapon keeps the current level.
        if (bonus.bonusNumber == Statisctic.weapon)
        {
            if (Statisctic.weaponLevel < 3)
            {
                Statisctic.weaponLevel++;
            }
        }
        playerShooter.ChangeWeapon(bonus.bonusNumber);
    }
}
