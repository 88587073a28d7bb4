/*
 * Waits until the object is less than distanceToCameraToOpen ahead of the main camera on x,
 * triggers the Open animation once, and on SpawnEnemy replaces itself with a sniper at spawnPos.
 */
using UnityEngine;

public class SniperInTrain : MonoBehaviour
{

    public GameObject sniperGO;
    public Transform spawnPos;
    public Animator anim;
    public float distanceToCameraToOpen;
    private bool waitingForProperDistance;

    void Start()
    {
        waitingForProperDistance = true;
    }

    public void SpawnEnemy()
    {
        Instantiate(sniperGO, spawnPos.position, Quaternion.identity);
        Destroy(gameObject);
    }

    void Update()
    {
        if (!waitingForProperDistance)
            return;

        // A negative difference, with the object already behind the camera, also passes this test.
        if(transform.position.x - Camera.main.transform.position.x < distanceToCameraToOpen)
        {
            anim.SetTrigger("Open");
            waitingForProperDistance = false;
        }

    }
}
