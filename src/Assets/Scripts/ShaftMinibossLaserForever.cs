/*
 * Warms up with particles for warmingTime seconds from Start, then stops them and shows the sprite
 * and hit zone for good, since warming never turns back on.
 */
using UnityEngine;

public class ShaftMinibossLaserForever : MonoBehaviour
{
    public GameObject hitZone;

    public float warmingTime;
    public float warmingTimeCurrent;

    private bool warming;

    public ParticleSystem particles;
    public SpriteRenderer spRenderer;

    // Start is called before the first frame update
    void Start()
    {
        warming = true;
        warmingTimeCurrent = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (warming)
        {
            warmingTimeCurrent += Time.deltaTime;
            if(warmingTimeCurrent >= warmingTime)
            {
                particles.Stop();
                warming = false;
                hitZone.SetActive(true);
                spRenderer.enabled = true;
            }
        }
    }
}
