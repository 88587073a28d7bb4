/*
 * After an initial wait of spawnDelayMax seconds, spawns a prefab every shootDelayMax seconds at
 * this object's x and the height ySpawnPos. It then sets the detonation height on the rocket
 * component of the prefab's second child. The object destroys itself once the camera is
 * destroyAfterWidth units to the right of it.
 */
using UnityEngine;

public class ForestRocketRain : MonoBehaviour
{
    public float ySpawnPos;
    public float shootDelayMax;
    public float destroyAfterWidth;
    public float spawnDelayMax;
    public float heightOfDetonation;

    private float shootDelayCurrent;
    private float spawnDelayCurrent;

    public GameObject go;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // spawnDelayCurrent is never reset, so once it reaches the maximum every later frame takes
        // the firing branch.
        if(spawnDelayCurrent < spawnDelayMax)
        {
            spawnDelayCurrent += Time.deltaTime;
        }
        else
        {
            shootDelayCurrent += Time.deltaTime;
            if (shootDelayCurrent >= shootDelayMax)
            {
                shootDelayCurrent = 0f;
                Vector3 spawnPos = new Vector3(transform.position.x, ySpawnPos, 0f);
                // GetChild(1) needs the prefab to have at least two children, with
                // RSZO_Rocket_Single on the second one.
                RSZO_Rocket_Single rocket = Instantiate(go, spawnPos, Quaternion.identity).transform.GetChild(1).
                    GetComponent<RSZO_Rocket_Single>();
                rocket.detonatingPointY = heightOfDetonation;
            }
        }
       
        if(Camera.main.transform.position.x - transform.position.x >= destroyAfterWidth)
        {
            Destroy(gameObject);
        }
    }
}
