/*
 * Applies damage to a destructible object and spawns a hit effect while it survives. When health
 * drops to 0 or below, it awards 100 points, destroys itself and spawns an optional corpse copying
 * its scale and the go prefab. If dropWeapon is set, it may also spawn the weapon with a percent
 * chance picked by difficulty in Start.
 */
using UnityEngine;

public class Misc : MonoBehaviour
{
	public Transform pos;
	public GameObject go;
	public GameObject hit;
	public GameObject corpses;
	public GameObject weapon;

	public int health;
    public int chanceToDropWeaponEasy;
    public int chanceToDropWeaponNormal;
    public int chanceToDropWeaponHard;

    public bool dropWeapon;

	int chanceToDropWeapon;

    // Use this for initialization
    void Start()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                chanceToDropWeapon = chanceToDropWeaponEasy;
                break;
            case Difficult.normal:
                chanceToDropWeapon = chanceToDropWeaponNormal;
                break;
            case Difficult.Hard:
                chanceToDropWeapon = chanceToDropWeaponHard;
                break;
        }

        // Effects spawn at pos, which falls back to the object's own transform.
        if(pos == null)
        pos = transform;
    }

    public void Damage(int _damage)
    {
        // Damage after death is ignored, so points and effects are produced once.
        if (health <= 0)
            return;
        health -= _damage;

        if (health <= 0)
        {
            Manager.AddPoints(100);
            // Destroy takes effect at the end of the frame, so the transform is still readable for
            // the spawns below.
            Destroy(gameObject);

            if(corpses != null)
            Instantiate(corpses, transform.position, transform.rotation).transform.localScale = transform.localScale;

            Instantiate(go, pos.position, pos.rotation);

            if(dropWeapon)
            {
                // Unity's integer Random.Range excludes the max, giving 0 to 99. A chance of 30
                // drops on 30 of those 100 values, 0 never drops and 100 always does.
                int random = Random.Range(0,100);

                if(chanceToDropWeapon > random)
                {
                    Instantiate(weapon, pos.position, Quaternion.Euler(0f,0f,0f));
                }
                
            }

        }
        else
        {
            Instantiate(hit, pos.position, pos.rotation);
        }
    }
}
