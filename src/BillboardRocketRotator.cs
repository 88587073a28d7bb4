/*
 * Update reads the z angle of trackedTransform, snaps it to one of eight 45-degree sectors and
 * shows the matching sprite. When the sector changes, it also deactivates all eight particle
 * objects, reactivates the one for the new sector and copies that object's position and rotation
 * onto particlesPos. Work happens only when the sector differs from the previous frame's.
 */
using UnityEngine;

public class BillboardRocketRotator : MonoBehaviour
{
    SpriteRenderer spRenderer;

    public Sprite sprite0;
    public Sprite sprite45;
    public Sprite sprite90;
    public Sprite sprite135;
    public Sprite sprite180;
    public Sprite sprite225;
    public Sprite sprite270;
    public Sprite sprite315;

    public Transform trackedTransform;
    public Transform particlesPos;

    public Transform particles0;
    public Transform particles45;
    public Transform particles90;
    public Transform particles135;
    public Transform particles180;
    public Transform particles225;
    public Transform particles270;
    public Transform particles315;

    public float angle;
    /// <summary>
    /// Sector value in degrees. Both start at 0, so if the first frames fall in the 0 sector, the
    /// sprite and particles keep their scene setup.
    /// </summary>
    int currentAngle;
    int lastAngle;

    void Start ()
    {
        spRenderer = GetComponent<SpriteRenderer> ();
    }

    /// <summary>
    /// Turns off all eight particle objects, so exactly one stays active once the caller re-enables
    /// its own.
    /// </summary>
    void SetCollidersInactive ()
    {
        particles0.gameObject.SetActive (false);
        particles45.gameObject.SetActive (false);
        particles90.gameObject.SetActive (false);
        particles135.gameObject.SetActive (false);
        particles180.gameObject.SetActive (false);
        particles225.gameObject.SetActive (false);
        particles270.gameObject.SetActive (false);
        particles315.gameObject.SetActive (false);
    }

    void Update ()
    {
        // Saved before the new sector is computed, so comparing the two detects a change between
        // frames.
        lastAngle = currentAngle;
        // eulerAngles.z lies in 0 to 360. Example: 100 is above 67.5 and at most 112.5, so it
        // selects the 90 sector.
        angle = trackedTransform.transform.rotation.eulerAngles.z;
        // The 0 sector wraps around 360, so 350 is above 337.5 and maps here. Each boundary value
        // belongs to the lower sector, so 22.5 stays in sector 0 and 67.5 in sector 45.
        if (angle <= 22.5f || angle > 337.5)
        {
            currentAngle = 0;
            // The swap runs only on a sector change, so an unchanged frame costs just the
            // comparison.
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite0;
                SetCollidersInactive ();
                particles0.gameObject.SetActive (true);

                // particlesPos mirrors the active particle object's world position and rotation.
                particlesPos.position = particles0.position;
                particlesPos.rotation = particles0.rotation;
            }
            // Each branch returns, so at most one sector applies per frame.
            return;
        }

        if (angle > 22.5f && angle <= 67.5)
        {
            currentAngle = 45;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite45;
                SetCollidersInactive ();
                particles45.gameObject.SetActive (true);

                particlesPos.position = particles45.position;
                particlesPos.rotation = particles45.rotation;
            }
            return;
        }

        if (angle > 67.5 && angle <= 112.5)
        {
            currentAngle = 90;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite90;
                SetCollidersInactive ();
                particles90.gameObject.SetActive (true);

                particlesPos.position = particles90.position;
                particlesPos.rotation = particles90.rotation;
            }
            return;
        }

        if (angle > 112.5 && angle <= 157.5)
        {
            currentAngle = 135;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite135;
                SetCollidersInactive ();
                particles135.gameObject.SetActive (true);

                particlesPos.position = particles135.position;
                particlesPos.rotation = particles135.rotation;
            }
            return;
        }


        if (angle > 157.5 && angle <= 202.5)
        {
            currentAngle = 180;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite180;
                SetCollidersInactive ();
                particles180.gameObject.SetActive (true);

                particlesPos.position = particles180.position;
                particlesPos.rotation = particles180.rotation;
            }
            return;
        }

        if (angle > 202.5 && angle <= 247.5)
        {
            currentAngle = 225;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite225;
                SetCollidersInactive ();
                particles225.gameObject.SetActive (true);

                particlesPos.position = particles225.position;
                particlesPos.rotation = particles225.rotation;
            }
            return;
        }

        if (angle > 247.5 && angle <= 292.5)
        {
            currentAngle = 270;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite270;
                SetCollidersInactive ();
                particles270.gameObject.SetActive (true);

                particlesPos.position = particles270.position;
                particlesPos.rotation = particles270.rotation;
            }
            return;
        }

        // Last sector; together with the wrap in the first test, the eight ranges cover the whole
        // 0 to 360 span.
        if (angle > 292.5 && angle <= 337.5)
        {
            currentAngle = 315;
            if (currentAngle != lastAngle)
            {
                spRenderer.sprite = sprite315;
                SetCollidersInactive ();
                particles315.gameObject.SetActive (true);

                particlesPos.position = particles315.position;
                particlesPos.rotation = particles315.rotation;
            }
            return;
        }
    }
}
