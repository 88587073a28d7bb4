using UnityEngine;

public class WeaponBox : MonoBehaviour
{
    public Health health;

    public GameObject explosion;
    public GameObject corpses;
    public GameObject soundOfExplosion;
    public GameObject randomWeapon;

    /// <summary>
    /// Leaving the view removes the box without a drop.
    /// </summary>
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update ()
    {
        if (Manager.GetPauseState()) return;

        // DROPS A WEAPON AND REMOVES THE BOX IF IT IS DESTROYED
        if (health.health <= 0)
        {
            // Only corpses is optional. randomWeapon, explosion and soundOfExplosion must be
            // assigned.
            Instantiate(randomWeapon, transform.position, transform.rotation);
            if (corpses != null) Instantiate(corpses, transform.position, transform.rotation);
            Instantiate(explosion, transform.position, transform.rotation);
            Instantiate(soundOfExplosion, transform.position, transform.rotation);
            Destroy(gameObject);
            // Destroy takes effect at end of frame, so return to skip the rest of Update.
            return;
        }
    }
}
