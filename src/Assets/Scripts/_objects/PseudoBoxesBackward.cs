/*
 * Stays disabled until first visible. Once its X is within lenghtToPlayer of Manager.player, it
 * spawns an explosion and a turret, sets the turret's delay and backward flag, mirrors it, and
 * destroys itself.
 */
using UnityEngine;

public class PseudoBoxesBackward : MonoBehaviour
{
	public float lenghtToPlayer;

	public float startDelay;

	public GameObject explosions;
	public GameObject turretUnarmed;

    void Start()
    {
        // Keeps Update idle until OnBecameVisible, which Unity only calls when this object has a
        // Renderer.
        this.enabled = false;
    }

    public void OnBecameVisible()
    {
        this.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if ((transform.position.x - Manager.player.transform.position.x) <= lenghtToPlayer)
        {
            Instantiate(explosions, transform.position, transform.rotation);
            GameObject _newTurret;
			_newTurret = Instantiate(turretUnarmed, transform.position, transform.rotation);
			_newTurret.GetComponent<TurretSpawn>().delayMax = startDelay;
            _newTurret.GetComponent<TurretSpawn>().backward = true;
            // The negative X scale mirrors the turret horizontally and replaces whatever scale the
            // prefab had.
            _newTurret.transform.localScale = new Vector3(-1,1,1);
            Destroy(gameObject);
        }
    }
}
