/*
 * Moves a falling drop of liquid straight down at speed and damages the player by 100 on contact.
 * Once it has fallen more than height below its starting y, it handles its splash object and
 * destroys itself.
 */
using UnityEngine;

public class FallinLiquid : MonoBehaviour
{
    // Start is called before the first frame update
    public bool killSplash;
    public bool deactivateSplash;
    public float speed;
    public float height;
    Vector3 pos;
    float startHeight;
    public GameObject goSplash;

    void Start()
    {
        startHeight = transform.position.y;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            other.transform.GetComponent<HealthChild>().Damage(100, transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        pos.y -= speed * Time.deltaTime;
        transform.position = pos;

        // E.g. with a start y of 5 and a height of 3, the drop is removed once its y falls below
        // 2.
        if(startHeight - transform.position.y > height)
        {
            if (killSplash)
            {
                Destroy(goSplash);
            }
            // Deactivation wins over the activate branch; with neither flag set, the splash is
            // switched on if it was inactive.
            if (deactivateSplash)
            {
                goSplash.SetActive(false);
            }
            else
            {
                if(goSplash.activeSelf == false)
                {
                    goSplash.SetActive(true);
                }
                
            }
            
            Destroy(gameObject);
        }
    }
}
