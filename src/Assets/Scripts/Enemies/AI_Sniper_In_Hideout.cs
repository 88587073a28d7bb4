/*
 * Runs a sniper that hides inside a nest and rolls out to shoot, switched by outside calls.
 * SetInvisible shows the hiding sprite, sends the body behind everything, stops firing and
 * triggers the hiding animation. SetVisible only triggers the roll-out animation. RollOut then
 * re-enables shooting, resets the timer and flags a sorting-order swap that Update applies on its
 * next aggro frame. While ai_basic is aggro, Update aims at the player, picks a muzzle by sector,
 * mirrors the body and fires on the timer while canShoot is set. shootingDelayMax and
 * nestOrderInLayer are public fields that AI_Sniper_Nest fills in at start.
 */
using UnityEngine;

public class AI_Sniper_In_Hideout : MonoBehaviour
{
    /// <summary>
    /// The nest sprite's sorting order. The visible sprite is layered one below it, and a hidden
    /// sprite is sent to -1.
    /// </summary>
    public int nestOrderInLayer;
    public GameObject goBullet;
    public AI_basic ai_basic;
    public Animator anim;
    public Animator hidingAnim;
    public Animator shootLightAnim;
    public float startShootingDelay;
    public float shootingDelayMaxHard;
    public float shootingDelayMaxNormal;
    public float shootingDelayEasy;
    public Transform shootingPos;

    float AngleRad;
    float AngleDeg;
    public float shootingDelayMax;
    public float shootingDelayCurrent;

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

    public SpriteRenderer spRenderer;
    public SpriteRenderer bodySpRenderer;
    public SpriteRenderer hidingSniperSpRenderer;

    private bool canShoot;
    private bool needChangeLayerToVisible;
    public Color colorVisible, colorInvisible;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // AI_Sniper_Nest.Start writes shootingDelayMax and shootingDelayCurrent too. Whichever
        // Start runs later decides the starting timer value.
        shootingDelayCurrent = shootingDelayMax * startShootingDelay;
    }
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                shootingDelayMax = shootingDelayEasy;
                break;
            case Difficult.normal:
                shootingDelayMax = shootingDelayMaxNormal;
                break;
            case Difficult.Hard:
                shootingDelayMax = shootingDelayMaxHard;
                break;
        }
    }
    
    public void SetCanShoot( bool _bool)
    {
        canShoot = _bool;
    }
    public void SetInvisible()
    {
        spRenderer.color = colorInvisible;
        // Opaque white makes the hiding sprite show, and placing it just behind the nest's order
        // keeps it partly covered.
        hidingSniperSpRenderer.color = new Color(1, 1, 1, 1);
        hidingSniperSpRenderer.sortingOrder = nestOrderInLayer - 1;
        bodySpRenderer.sortingOrder = -1;
        canShoot = false;
        scaler.gameObject.SetActive(false);
        hidingAnim.SetBool("Hide", false);
        // The current angle is passed to the hiding animator so the hide animation matches the
        // direction the sniper faced.
        hidingAnim.SetFloat("Angle", AngleDeg);
        hidingAnim.SetTrigger("Hiding");
        
    }
    public void SetVisible()
    {
        hidingAnim.SetBool("Hide", false);
        hidingAnim.SetTrigger("RollingOut");
    }
    public void RollOut()
    {
        // The hiding sprite is made fully transparent, while the sorting swap for the body waits
        // for Update via needChangeLayerToVisible.
        hidingSniperSpRenderer.color = new Color(0, 0, 0, 0);
        hidingAnim.SetBool("Hide", true);
        needChangeLayerToVisible = true;
        anim.SetFloat("Angle", AngleDeg);
        canShoot = true;
        scaler.gameObject.SetActive(true);
        // Restarting the timer delays the first shot after exposure. With max 3 and
        // startShootingDelay 0.4, the timer starts at 1.2 and the shot comes 1.8 seconds later.
        shootingDelayCurrent = shootingDelayMax * startShootingDelay;
    }
    public void Hide()
    {
        hidingAnim.SetBool("Hide", true);
    }
    private float GetRotationToPlayer()
    {
        if (transform.position.x - Manager.player.transform.position.x > 0)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    private void Shoot()
    {
        Vector3 difference = Manager.player.transform.position - shootingPos.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg ;


        anim.SetBool("Shooting", true);
        // The muzzle-light trigger fires only when an animator is assigned. A bullet is spawned in
        // both branches.
        if (shootLightAnim != null)
        {
            shootLightAnim.SetTrigger("Shoot");
            Instantiate(goBullet, shootingPos.position, Quaternion.AngleAxis(rotationZ, Vector3.forward));
        }
        else
        {
            Instantiate(goBullet, shootingPos.position, Quaternion.AngleAxis(rotationZ, Vector3.forward));
        }

    }
    public void EndShoot()
    {
        anim.SetBool("Shooting", false);
    }

    private void RotateToPlayer(float _angle)
    {
        if (_angle < 0)
        {
            _angle += 360;
        }

        anim.SetFloat("Angle", _angle);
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

        // The body keeps x scale 1 while the player is on the left half (between 90 and 270
        // degrees) and is mirrored to -1 otherwise. For example, 180 degrees gives 1 and 0 degrees
        // gives -1.
        if (_angle > 90 && _angle < 270)
        {
            bodySpRenderer.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            bodySpRenderer.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Nothing runs before aggro, not even the pending layer swap from RollOut.
        if (!ai_basic.aggred)
        {
            return;
        }
        if (needChangeLayerToVisible)
        {
            needChangeLayerToVisible = false;
            spRenderer.color = colorVisible;
            bodySpRenderer.sortingOrder = nestOrderInLayer - 1;
            hidingSniperSpRenderer.sortingOrder = -1;
        }
        AngleRad = Mathf.Atan2(Manager.player.transform.position.y - transform.position.y, Manager.player.transform.position.x - transform.position.x);
        AngleDeg = Mathf.Rad2Deg * AngleRad;
        // Normalizing here stores AngleDeg in the 0 to 360 range that SetInvisible and RollOut
        // pass to the animators. This makes RotateToPlayer's own shift a no-op.
        if (AngleDeg < 0)
        {
            AngleDeg += 360;
        }
        this.RotateToPlayer(AngleDeg);
        // The timer is frozen while hidden, but the check below runs regardless. A timer already
        // past the maximum still fires.
        if (canShoot)
        {
            shootingDelayCurrent += Time.deltaTime;
        }
        

        if (shootingDelayCurrent > shootingDelayMax)
        {
            Shoot();
            shootingDelayCurrent = 0;
        }



    }
}
