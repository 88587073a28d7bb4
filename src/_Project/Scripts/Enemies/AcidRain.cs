/*
 * Emits acid drops in bursts. After delayBetweenSpawnMax seconds, it spawns a drop every
 * delayBetweenParticlesMax seconds for spawnTimeMax seconds, then a final drop with its splash
 * deactivated, and the cycle starts again. Once the object has no parent, the next drop is marked
 * to kill its splash and spawning stops for good.
 */
using UnityEngine;

public class AcidRain : MonoBehaviour
{
    public EnemyHealth enemyHealth;

    // Start is called before the first frame update

    public GameObject acidPrefab;
    public GameObject splash;
    public float delayBetweenParticlesMax;
    public float delayBetweenSpawnMax;
    public float spawnTimeMax;

    public float delayBetweenParticlesCurrent;
    public float delayBetweenSpawnCurrent;
    public float spawnTimeCurrent;
    private bool isDead;

    void Start()
    {

    }

    void SpawnParticles(bool _lastDrop)
    {
        delayBetweenParticlesCurrent += Time.deltaTime;
        // The non-short-circuit OR forces the final drop of a burst, whatever the drop timer
        // shows.
        if (delayBetweenParticlesCurrent >= delayBetweenParticlesMax | _lastDrop)
        {
            delayBetweenParticlesCurrent = 0f;
            GameObject acid = Instantiate(acidPrefab, transform.position, transform.rotation);
            acid.GetComponent<FallinLiquid>().goSplash = splash;


            // Checked on each drop: once the object is detached, that drop carries killSplash and
            // isDead stops Update.
            if (transform.parent == null)
            {
                acid.GetComponent<FallinLiquid>().goSplash = splash;
                acid.GetComponent<FallinLiquid>().killSplash = true;
                isDead = true;
            }
            else if (_lastDrop)
            {
                acid.GetComponent<FallinLiquid>().deactivateSplash = true;
            }
        }
    }
    void Update()
    {



        if (isDead)
            return;


        // The spawn timer is not reset during a burst, so spawnTimeCurrent and the drop timer keep
        // running every frame until the burst ends.
        delayBetweenSpawnCurrent += Time.deltaTime;
        if (delayBetweenSpawnCurrent >= delayBetweenSpawnMax)
        {
            spawnTimeCurrent += Time.deltaTime;
            if (spawnTimeCurrent > spawnTimeMax)
            {
                SpawnParticles(true);
                delayBetweenSpawnCurrent = 0;
                spawnTimeCurrent = 0;
            }
            else
            {
                SpawnParticles(false);
            }

        }






    }
}
