/*
 * Waits until the main camera is screenWidth to the right of it, or screenHeight above it when
 * vertical. It then spawns a carrier offset left by widthSpawnPos, or down by heightOfWeapon,
 * copies its direction and speed into the carrier, and destroys itself so it spawns only once.
 */
using UnityEngine;

public class FlyingWeaponSpawner : MonoBehaviour
{
    public float widthSpawnPos;
    public float heightOfWeapon;

    public float speed;
    public float screenWidth;
    public float screenHeight;

    public GameObject weaponPrefab;
    public bool vertical;

    void Spawn()
    {
        if (vertical)
        {
            GameObject go = Instantiate(weaponPrefab, new Vector2(transform.position.x, transform.position.y - heightOfWeapon), transform.rotation);
            go.GetComponent<FlyingWeaponHolder>().vertical = vertical;
            go.GetComponent<FlyingWeaponHolder>().speed = speed;
        }
        else
        {
            GameObject go = Instantiate(weaponPrefab, new Vector2(transform.position.x- widthSpawnPos, transform.position.y), transform.rotation);
            go.GetComponent<FlyingWeaponHolder>().vertical = vertical;
            go.GetComponent<FlyingWeaponHolder>().speed = speed;
        }
        
        Destroy(gameObject);

    }
    void Update()
    {
        if(vertical)
        {
            if (Camera.main.transform.position.y - transform.position.y >= screenHeight)
            {
                Spawn();
            }
        }
        else
        {
            // E.g. a spawner at x 10 with a screenWidth of 16 spawns once the camera reaches x 26.
            if (Camera.main.transform.position.x - transform.position.x >= screenWidth)
            {
                Spawn();
            }
        }
        
    }
}
