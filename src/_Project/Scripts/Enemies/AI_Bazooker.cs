/*
 * Makes a turret face the player by flipping its x scale every frame. Once it has become visible,
 * it fires a rocket every shootingDelayMax seconds. In half-homing mode it holds fire while its
 * last rocket still exists; with shittingrocket set, it fires on the timer alone. It destroys
 * itself when it leaves view.
 */
using UnityEngine;

public class AI_Bazooker : MonoBehaviour
{
    public Transform shootPos;
    public Transform firstTargetPos;
    public GameObject rocket;
    public float shootingDelayMax;


    private float shootingDelayCurrent;
    private Animator anim;
    public bool shittingrocket;


    GameObject launchedRocket;
    void Start()
    {
        RotateToTarget();
        // Disabled until OnBecameVisible, so Update and its firing timer do not run before the
        // turret has been seen.
        enabled = false;
        anim = GetComponent<Animator>();


    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Shoot()
    {

        float rot = 0;
        if (transform.localScale.x > 0)
            rot = 0;
        else
            rot = 180;


        //rotate the rocket before the firing
        GameObject tempObject = Instantiate(rocket, shootPos.position, Quaternion.Euler(0, 0, rot));
        if (shittingrocket)
        {
            //requires only the facing direction of the tank
            tempObject.GetComponent<ShittingMissle>().SetMeUp((int)transform.localScale.x);
        }
        else
        {
            // The half-homing rocket gets the opposite rotation to the one it spawned with: facing
            // right (scale +1) gives 180 degrees.
            if (transform.localScale.x > 0)
            {
                rot = 180;
                tempObject.GetComponent<HomingMissleHalf>().SetMeUp(true);
            }
            else
            {
                rot = 0;
                tempObject.GetComponent<HomingMissleHalf>().SetMeUp(false);
            }
            tempObject.transform.rotation = Quaternion.Euler(0, 0, rot);


            launchedRocket = tempObject;
        }



    }

    //ROTATE THE WHOLE TANK
    void RotateToTarget()
    {
        // Mathf.Sign returns 1 for zero, so a player at the same x counts as being to the right.
        float temp = Mathf.Sign(Manager.player.transform.position.x - transform.position.x);//temp = direction of the tank: 1 or -1


        transform.localScale = new Vector3(temp, 1, 1);

    }


    void Update()
    {
        RotateToTarget();

        // Unity's null check is also true for a destroyed rocket, so firing resumes once the last
        // half-homing rocket is gone.
        if (!shittingrocket)
            if (launchedRocket != null)//if halfhoming missle was launched
            {
                return;
            }
        shootingDelayCurrent += Time.deltaTime;
        if (shootingDelayCurrent >= shootingDelayMax)
        {

            Shoot();
            shootingDelayCurrent = 0f;
            anim.SetTrigger("Shoot");
        }

    }
}
