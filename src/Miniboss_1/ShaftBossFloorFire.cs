/*
 * Drops the fire to yImpactPos and holds it there. DestroyFire switches off the damage object and
 * particle emission at once, and removes the object three seconds later.
 */
using UnityEngine;

public class ShaftBossFloorFire : MonoBehaviour
{
    public GameObject damageGO;
    public ParticleSystem particles;
    Vector2 pos;
    public float speed;
    public float yImpactPos;
    bool moving;
    void Start()
    {
        moving = true;
    }

    public void DestroyFire()
    {
        damageGO.SetActive(false);
        particles.Stop();
        Destroy(gameObject, 3);
    }

    void Update()
    {
        if (moving)
        {
            pos = transform.position;
            pos.y -= speed * Time.deltaTime;
            transform.position = pos;

            if(transform.position.y <= yImpactPos)
            {
                // Snapping to yImpactPos removes any overshoot from the last frame's step.
                pos.y = yImpactPos;
                transform.position = pos;
                moving = false;
            }
        }
    }
}
