/*
 * A timed laser beam. SetMeUp hides the beam and plays warm-up particles, Update reveals the
 * sprite and hit zone once warmingTime passes, and after allTime Update deactivates the whole
 * object, so it stays idle until reactivated and set up again.
 */
using UnityEngine;

public class ShaftMinibossLaser : MonoBehaviour
{
    public GameObject hitZone;

    private float warmingTime;
    private float warmingTimeCurrent;

    private float allTime;
    private float allTimeCurrent;

    private bool warming;

    public ParticleSystem particles;
    public SpriteRenderer spRenderer;

    public void SetMeUp(float _warmingTime, float _allTime)
    {
        spRenderer.enabled = false;
        hitZone.SetActive(false);
        warmingTimeCurrent = 0;
        warmingTime = _warmingTime;
        allTimeCurrent = 0;
        allTime = _allTime;
        warming = true;
        particles.Play();
    }



    // Update is called once per frame
    void Update()
    {
        if (warming)
        {
            warmingTimeCurrent += Time.deltaTime;
            if (warmingTimeCurrent >= warmingTime)
            {
                warming = false;
                hitZone.SetActive(true);
                particles.Stop();
                spRenderer.enabled = true;
            }
        }
        // allTime counts from SetMeUp and includes the warm-up, so warmingTime 1 and allTime 3
        // leave the beam live for about 2 seconds.
        allTimeCurrent += Time.deltaTime;
        if(allTimeCurrent > allTime)
        {
            gameObject.SetActive(false);
            hitZone.SetActive(false);
            spRenderer.enabled = false;
        }
    }
}
