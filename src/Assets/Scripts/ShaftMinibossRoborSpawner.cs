/*
 * Spawns an enemy at spawnPos under destroyableParent and passes it dirX and the stopPos x. It
 * opens its door through the animator's Open trigger, re-enables itself on becoming visible and
 * destroys itself once no camera renders it.
 */
using UnityEngine;

public class ShaftMinibossRoborSpawner : MonoBehaviour
{
    public Animator anim;
    public GameObject enemyPrefab;
    public GameObject destroyableParent;
    public Transform spawnPos;
    public Transform stopPos;
    public float dirX;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void Spawn()
    {
        GameObject go = Instantiate(enemyPrefab, spawnPos.position, Quaternion.identity);
        go.GetComponent<Shaft_Miniboss_Runner_To>().SetMeUp(dirX, stopPos.position.x);
        go.transform.parent = destroyableParent.transform;
    }
    
    public void OpenDoor()
    {
        anim.SetTrigger("Open");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
