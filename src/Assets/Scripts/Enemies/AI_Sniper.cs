/*
 * Aims a stationary enemy at Manager.player every frame, picks one of ten muzzle transforms by
 * angle sector, and fires a bullet prefab on a timer. SetDifficulty chooses both the timer length
 * and the starting offset from Manager.difficulty. Start disables the component, so Update runs
 * only after other code enables it. The public EndShoot and EndRotateTowardsPlayer methods clear
 * the animator flags that Shoot and RotateTowardsPlayer set. The object destroys itself once it
 * leaves every camera's view.
 */
using UnityEngine;

public class AI_Sniper : MonoBehaviour
{

    public GameObject goBullet;
    public Animator anim;

    private float shootingDelayCurrent;
    private float shootingDelayMax;
    public float shootingDelayMaxHard;
    public float shootingDelayMaxNormal;
    public float shootingDelayEasy;
    public float startShootingDelayEasy, startShootingDelayNormal, startShootingDelayHard;
    public Transform shootingPos;

    float AngleRad;
    float AngleDeg;
    float startShootingDelay;

    public Transform pointer_345_15;
    public Transform pointer_15_75;
    public Transform pointer_75_90;
    public Transform pointer_90_105;
    public Transform pointer_105_165;
    public Transform pointer_165_195;
    public Transform pointer_195_255;
    public Transform pointer_255_270;
    public Transform pointer_270_285;
    public Transform pointer_285_345;
    public Transform scaler;

    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        // Update, and so aiming and shooting, stays off until another script sets enabled back to
        // true.
        this.enabled = false;
        // startShootingDelay is a fraction of the full interval that pre-fills the timer. With
        // shootingDelayMax = 2 and a fraction of 0.5, the timer starts at 1, so the first shot
        // comes about 1 second after enabling.
        shootingDelayCurrent = shootingDelayMax * startShootingDelay;
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                startShootingDelay = startShootingDelayEasy;
                shootingDelayMax = shootingDelayEasy;
                break;
            case Difficult.normal:
                startShootingDelay = startShootingDelayNormal;
                shootingDelayMax = shootingDelayMaxNormal;
                break;
            case Difficult.Hard:
                startShootingDelay = startShootingDelayHard;
                shootingDelayMax = shootingDelayMaxHard;
                break;
        }
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    private float GetRotationToPlayer()
    {
        // Returns -1 when the player is to the left and 1 otherwise, including equal x. The result
        // is used directly as the x scale for facing.
        if (transform.position.x - Manager.player.transform.position.x > 0)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
    private void RotateTowardsPlayer()
    {
        anim.SetBool("Turning", true);
    }
    public void EndRotateTowardsPlayer()
    {
        anim.SetBool("Turning",false);
        // Facing is applied only when the turn animation ends, so the sprite does not flip
        // mid-turn.
        transform.localScale = new Vector3(GetRotationToPlayer(), 1, 1);
    }

    private void Shoot()
    {
        // The aim is measured from the current muzzle, not the body centre, so the bullet points
        // from where it spawns toward the player.
        Vector3 difference = Manager.player.transform.position - shootingPos.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        
          
        anim.SetBool("Shooting", true);
        // The bullet is rotated about z by rotationZ degrees. A player straight above the muzzle
        // gives 90 degrees.
        Instantiate(goBullet, shootingPos.position, Quaternion.AngleAxis(rotationZ, Vector3.forward));

    }
    public void EndShoot()
    {
        anim.SetBool("Shooting", false);
    }

    private void RotateToPlayer(float _angle)
    {
        // Atan2 yields -180 to 180 degrees. This shifts the angle into 0 to 360 so the sector
        // tests work, for example turning -30 into 330, which selects pointer_285_345.
        if (_angle < 0)
        {
            _angle += 360;
        }
        
        anim.SetFloat("Angle", _angle);
        // Each sector test uses strict bounds, so an angle exactly on a boundary (15, 75, 90 …
        // 345) matches none and keeps the previous muzzle. Angles below 15 and above 345 share
        // pointer_345_15.
        if (_angle < 15)
        {
            shootingPos = pointer_345_15;
        }
        if (_angle > 15 && _angle < 75)
        {
            shootingPos = pointer_15_75;
        }
        if (_angle > 75 && _angle < 90)
        {
            shootingPos = pointer_75_90;
        }
        if (_angle > 90 && _angle < 105)
        {
            shootingPos = pointer_90_105;
        }
        if (_angle > 105 && _angle < 165)
        {
            shootingPos = pointer_105_165;
        }
        if (_angle > 165 && _angle < 195)
        {
            shootingPos = pointer_165_195;
        }
        if (_angle > 195 && _angle < 255)
        {
            shootingPos = pointer_195_255;
        }
        if (_angle > 255 && _angle < 270)
        {
            shootingPos = pointer_255_270;
        }
        if (_angle > 270 && _angle < 285)
        {
            shootingPos = pointer_270_285;
        }
        if (_angle > 285 && _angle < 345)
        {
            shootingPos = pointer_285_345;
        }
        if (_angle > 345)
        {
            shootingPos = pointer_345_15;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }
        // The angle runs from the sniper's own origin to the player, and it also drives the
        // animator's Angle parameter.
        AngleRad = Mathf.Atan2(Manager.player.transform.position.y - transform.position.y, Manager.player.transform.position.x - transform.position.x);
        AngleDeg =   Mathf.Rad2Deg * AngleRad;
        this.RotateToPlayer(AngleDeg);
        shootingDelayCurrent += Time.deltaTime;
        // After a shot the timer resets to zero, so any overshoot past shootingDelayMax is
        // dropped.
        if (shootingDelayCurrent > shootingDelayMax)
        {
            Shoot();
            shootingDelayCurrent = 0;
        }


        
    }
}
