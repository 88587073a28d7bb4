/*
 * Fires bullets at a fixed interval, chosen by difficulty, from a point 12.5 units right of the
 * main camera's x at the height ySpawnPos, so the spawn point follows the moving camera. Once the
 * camera's x reaches destroyPos, it hands the timer's current value to the tiger and destroys
 * itself.
 */
using UnityEngine;

public class ForestBridgeJeepEmulator : MonoBehaviour
{
    [SerializeField]
    public float shootDelayEasy;
    public float shootDelayNormal;
    public float shootDelayHard;
    public float ySpawnPos;
    public float destroyPos;
    private float shootDelayCurrent;
    private float shootDelayMax;
    public GameObject bulletPrefab;
    public AI_Tiger_Crusher tiger;
    private void Start()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                shootDelayMax = shootDelayEasy;
                break;
            case Difficult.normal:
                shootDelayMax = shootDelayNormal;
                break;
            case Difficult.Hard:
                shootDelayMax = shootDelayHard;
                break;

        }
    }

    private void Shoot()
    {
        Vector3 spawnPos = new Vector3(Camera.main.transform.position.x + 12.5f, ySpawnPos, 0f);
        Instantiate(bulletPrefab, spawnPos, transform.rotation);

    }
  
    // Update is called once per frame
    void Update()
    {
        shootDelayCurrent += Time.deltaTime;
        // The timer resets to 0 rather than subtracting the interval, so each gap can run up to
        // one frame longer than shootDelayMax.
        if (shootDelayCurrent >= shootDelayMax)
        {
            shootDelayCurrent = 0f;
            Shoot();
        }
        if(Camera.main.transform.position.x >= destroyPos)
        {
            // Passes the time elapsed since the last shot, for example 0.7 if 0.7 s have passed,
            // before this object is removed.
            tiger.SetCurrentShootingTime(shootDelayCurrent);
            Destroy(gameObject);
        }
    }
}
