/*
 * A missile that flies along x at speed, drops a bullet every spawnTimeMax seconds, and explodes
 * after lifeTimeMax seconds or vanishes when it leaves the view. Difficulty sets the drop interval
 * for Easy and normal only.
 */
using UnityEngine;

public class ShittingMissle : MonoBehaviour
{
    public float lifeTimeMax;
    public float spawnTimeMax;
    public float speed;
    public float spawnTimeMaxNormal;
    public float spawnTimeMaxEasy;

    private float lifeTimeCurrent;
    private float spawnTimeCurren;
    private Vector2 pos;
    public GameObject bullet;
    public GameObject explosion;
    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                spawnTimeMax = spawnTimeMaxEasy;
                break;
            case Difficult.normal:
                spawnTimeMax = spawnTimeMaxNormal;
                break;
        }
    }

    public void SetMeUp(int _scale)
    {
        // Scales the inspector speed, so a scale of -1 turns speed 5 into -5 and sends the missile
        // the other way; each call multiplies again.
        speed *= _scale;
    }

    private void SpawnBullet()
    {
        GameObject go = Instantiate(bullet, transform.position, transform.rotation);
        // Parenting to the missile's parent rather than the missile keeps the bullet from
        // following it or being destroyed with it.
        go.transform.parent = transform.parent;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        lifeTimeCurrent += Time.deltaTime;
        if(lifeTimeCurrent >= lifeTimeMax)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }

        spawnTimeCurren += Time.deltaTime;
        if (spawnTimeCurren >= spawnTimeMax)
        {
            spawnTimeCurren = 0;
            SpawnBullet();
        }

        pos = transform.position;
        pos.x += speed * Time.deltaTime;
        transform.position = pos;
    }
}
