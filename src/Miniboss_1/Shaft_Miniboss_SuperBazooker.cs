/*
 * A rocket enemy that turns toward the player and fires a rocket every shootingDelayMax seconds.
 * It starts disabled, so Update and its timer run only after it first becomes visible. It is
 * destroyed when it leaves view.
 */
using UnityEngine;

public class Shaft_Miniboss_SuperBazooker : MonoBehaviour
{
    public Transform shootPos;
    public Transform firstTargetPos;

    public GameObject rocket;
    public float shootingDelayMax;
    public float shootingDelayMaxNormal;
    public float shootingDelayEasy;
    float shootingDelayCurrent;
    Animator anim;

    void Start()
    {
        SetDifficulty();
        RotateToTarget();
        enabled = false;
        anim = GetComponent<Animator>();
    }

    void SetDifficulty()
    {
        // Only Easy and normal set the delay; any other difficulty keeps the inspector value of
        // shootingDelayMax.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                shootingDelayMax = shootingDelayEasy;
                break;
            case Difficult.normal:
                shootingDelayMax = shootingDelayMaxNormal;
                break;
        }
    }

    void OnBecameVisible()
    {
        enabled = true;
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Shoot()
    {
        float yRot = 0;
        // A rotation of 0 is used for a positive scale and 180 otherwise.
        if (transform.localScale.x>0)
        {
            yRot = 0;
        }
        else
        {
            yRot = 180;
        }

        GameObject go = Instantiate(rocket, shootPos.position, Quaternion.Euler(0,0,yRot));
        // After RotateToTarget, scale x is 1 or -1, since Mathf.Sign returns 1 for zero, so the
        // cast passes the facing side.
        go.GetComponent<ShittingMissle>().SetMeUp((int)transform.localScale.x);
        go.transform.parent = transform.parent;
    }
    void RotateToTarget()
    {
        float side = Mathf.Sign(Manager.player.transform.position.x - transform.position.x);
        transform.localScale = new Vector3(side, 1, 1);
    }

    void Update()
    {
        shootingDelayCurrent += Time.deltaTime;
        if (shootingDelayCurrent >= shootingDelayMax)
        {
            // Turning first makes the rocket's rotation and side match where the player is now.
            RotateToTarget();
            Shoot();
            shootingDelayCurrent = 0;
            anim.SetTrigger("Shoot");
        }
    }
}
