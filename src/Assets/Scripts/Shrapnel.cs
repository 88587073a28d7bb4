/*
 * On its first frame, spawns one bulletPrefab per entry in angles, each rotated to that absolute Z
 * angle regardless of this object's rotation, then destroys itself.
 */
using UnityEngine;

public class Shrapnel : MonoBehaviour
{
    public float[] angles;
    public GameObject bulletPrefab;

    // Start is called before the first frame update
    void Start()
    {
        Detonate();
    }

    private void Detonate()
    {
        for(int i = 0; i < angles.Length; i++)
        {
            Shoot(angles[i]);
        }
        Destroy(gameObject);
    }

    private void Shoot(float _angle)
    {
        Quaternion rot = transform.rotation;
        rot = Quaternion.Euler(0,0, _angle);
        Instantiate(bulletPrefab, transform.position, rot);
    }
}
