/*
 * Once activated, moves a boss laser sideways and each frame casts a ray straight down from the
 * beam, stretching the beam to the first hit on layerMask and placing the fire effect at that
 * point. When it passes stopPos in its direction of travel, it spawns the deactivated prefab in
 * its place and destroys itself.
 */
using UnityEngine;

public class LaserLiner : MonoBehaviour
{
    //Boss Laser script

    //Fields
    public bool activated;
    public GameObject deactivatedLaserLiner;
    public LayerMask layerMask;

    //Objects
    public Transform laserBeam;
    public Transform stopPos;
    public Transform fire;

    //Params
    public float dirX;
    public float speed;
    public float firePosX;

    private float beamHeight;
    private Vector2 pos;

    private void Start()
    {
        // Only pos.x changes afterwards, so y stays at its start; assigning this Vector2 to the
        // position sets z to 0.
        pos = transform.position;
        fire.gameObject.SetActive(false);
    }

    public void ActivateLaser()
    {
        activated = true;
        fire.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (!activated)
            return;

        //Moving ro right -X
        pos.x = pos.x + Time.deltaTime * speed * dirX;
        transform.position = pos;

        //Ray-cast
        RaycastHit2D hit = Physics2D.Raycast(laserBeam.position, Vector2.down, 100f, layerMask);

        if (hit.collider != null)
        {
            //Scale laser
            beamHeight = laserBeam.position.y - hit.point.y;
            // The hit distance times 16 gives the y scale; for example, a 2-unit gap gives a scale
            // of 32.
            laserBeam.localScale = new Vector3(1, beamHeight * 16f, 1);
            fire.position = new Vector3(laserBeam.position.x + firePosX, hit.point.y, 0);
        }

        // The sign of dirX picks which side of stopPos ends the sweep; a dirX of zero uses the
        // rightward test.
        if (dirX < 0)
        {
            if (transform.position.x < stopPos.position.x)
            {
                Instantiate(deactivatedLaserLiner, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
        else
        if (transform.position.x > stopPos.position.x)
        {
            Instantiate(deactivatedLaserLiner, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
