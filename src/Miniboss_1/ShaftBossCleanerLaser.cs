/*
 * Turns the laser's damage object on or off when ShowDamage or HideDamage is called.
 */
using UnityEngine;

public class ShaftBossCleanerLaser : MonoBehaviour
{
    public GameObject damageGO;
    void Start()
    {
        
    }

    public void ShowDamage()
    {
        damageGO.SetActive(true);
    }
    public void HideDamage()
    {
        damageGO.SetActive(false);
    }
}
