/*
 * Drives a ground enemy that patrols between two x bounds, plays breathing and sniffing sounds on
 * timers, and once aggred chases and jump-attacks the player. Each Update runs one branch: the
 * spawn run toward aiBasic.changeLayerPos, the jump in progress, the run that follows a jump, a
 * chase or jump start when the player is reachable, or the walk/idle cycle in DoNothing. Aggro
 * comes from the capsule casts in CheckPlayerPresence or from any change in health between frames.
 * Damage lands only in OnTriggerEnter2D while StartAttack's flag is set. Facing is stored in
 * localScale.x with the opposite sign, so -localScale.x is the direction of travel.
 */
using UnityEngine;

public class HellHoundAI : MonoBehaviour, IBasicEnemy
{   
    /// <summary>
    /// Capsule size for the player-detection casts in CheckPlayerPresence; IsObstacleInTheWay
    /// builds its own 0.5 by 2 capsule instead.
    /// </summary>
    [SerializeField] Vector2 sizeOfRaycastingShape = new Vector2(0.5f, 2f);
    public float soundRandomDelayMin, soundRandomDelayMax, breatheDelayMax;
    public AudioClip[] breatheSounds, sniffingSounds;
    public AudioClip attackSound;
    public AudioSource source;
    public AI_basic aiBasic;
    /// <summary>
    /// attacking holds Update in the jump branch until StopAttack; tryingToDealDamage opens the
    /// damage window; breatheDelay blocks a new sniff sound in Idle until breatheDelayMax has
    /// passed.
    /// </summary>
    bool attacking, tryingToDealDamage, breatheDelay;
    public bool afterJumpRun;
    GameObject targetGO;
    public float heightAdj, attackDistance, jumpDistance, runSpeed, walkSpeed, walkingRandomTimeMin, walkingRandomTimeMax, idleTimeMax, afterJumpRunTimeMax;
    public float direction;
    /// <summary>
    /// Timers that accumulate Time.deltaTime and are reset when they pass their matching maximum.
    /// </summary>
    float walkingTime, walkingTimeMax, idleTime, afterJumpRunTime, soundRandomDelay, soundRandomDelayTime, breatheDelayTime;
    public LayerMask layerObstacles, layerPlayerObstacles;
    Vector2 pos;
    Animator anim;
    public Transform leftPos, rightPos;
    Vector2 leftPosVect, rightPosVect;
    SpriteRenderer spriteRenderer;
    /// <summary>
    /// healthLastFrame is compared against the current health each Update to detect hits;
    /// attackAnimationLenghtMax comes from the jump clip and bounds the attack phase.
    /// </summary>
    float healthLastFrame, attackAnimationLenghtMax, attackAnimationLenghtCurrent;
    Health health;

    void Start()
    {
        anim = GetComponent<Animator>();
        health = transform.GetComponent<Health>();
        // Starting from max health means a hound that begins already damaged is aggred on its
        // first Update.
        healthLastFrame = health.GetMaxHealth();
        spriteRenderer = GetComponent<SpriteRenderer>();
        aiBasic = transform.GetComponent<AI_basic>();


        // Must run after anim is assigned, since it reads the animator controller's clips.
        UpdateAnimClipTimes();

        // A spawning hound shows the run animation on sorting order 6 until Update sees it reach
        // changeLayerPos and raises it to 12.
        if (aiBasic.spawningInProgress)
        {
            anim.SetFloat("Speed", 2);
            spriteRenderer.sortingOrder = 6;
        }

        walkingTimeMax = Random.Range(walkingRandomTimeMin, walkingRandomTimeMax);

        // Without both bound transforms the patrol spans 5 units either side of the start, e.g. a
        // start at x = 10 gives bounds 5 and 15.
        if (leftPos == null || rightPos == null)
        {
            leftPosVect = transform.position;
            leftPosVect.x = leftPosVect.x - 5;
            rightPosVect = transform.position;
            rightPosVect.x = rightPosVect.x + 5;
        }
        else
        {
            leftPosVect = leftPos.position;
            rightPosVect = rightPos.position;
        }
        source = transform.GetComponent<AudioSource>();

        source.loop = false;

        direction = 1;
        targetGO = Manager.player;
        // Jitters each hound's run speed by up to 0.5 either way, e.g. 6 becomes a value between
        // 5.5 and 6.5.
        runSpeed += Random.Range(-0.5f, 0.5f);
    }

    public void SetNormalSortingOrder() { }

    public void UpdateAnimClipTimes()
    {
        // If no clip is named Hell_Hound_Jump the length stays 0, and the attack phase then ends
        // on its first frame because the timer check is >=.
        AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
        foreach (AnimationClip clip in clips)
        {
            switch (clip.name)
            {
                case "Hell_Hound_Jump":
                    {
                        attackAnimationLenghtMax = clip.length;
                        break;
                    }
            }
        }
    }
    public void StartAttack() { tryingToDealDamage = true; }
    /// <summary>
    /// Ends the jump and starts the after-jump run, which Update continues along the current facing
    /// for afterJumpRunTimeMax seconds.
    /// </summary>
    public void StopAttack()
    {
        tryingToDealDamage = false;
        attacking = false;
        anim.SetBool("Attacking", false);
        afterJumpRun = true;
        afterJumpRunTime = 0;
    }

    /// <summary>
    /// Sweeps a horizontal capsule from one unit above the pivot toward the destination's side,
    /// over exactly the horizontal gap, against layerObstacles; a destination at the same x sweeps
    /// left over zero distance.
    /// </summary>
    bool IsObstacleInTheWay(Vector2 _destination)
    {
        Vector2 point = new Vector2(transform.position.x + 0f, transform.position.y + 1);
        Vector2 size = new Vector2(0.5f, 2f);
        float direction =  _destination.x - transform.position.x;
        float directionShort;
        if (direction > 0)
        {
            directionShort = 1;
        }
        else
        {
            directionShort = -1;
        }
        Vector2 direction2 = new Vector2(directionShort, 0);

        if (Physics2D.CapsuleCast(point, size, CapsuleDirection2D.Horizontal, 0f, direction2, Mathf.Abs(direction), layerObstacles))
        {
            return true;
        }

        return false;
    }    


    /// <summary>
    /// Compares horizontal distance only, so height differences are handled separately by
    /// CheckIfCanReachPlayer.
    /// </summary>
    bool CanHitPlayer(float _distanceToStartAction)
    {
        if (Mathf.Abs(transform.position.x - Manager.player.transform.position.x) <= _distanceToStartAction)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Equal x counts as the target being to the left.
    /// </summary>
    float DirectionToTarget(Vector2 _target)
    {
        if (_target.x - transform.position.x > 0)
        {
            return 1;
        }
        return -1;
    }
    

    void ChasePlayer()
    {
        pos = transform.position;
        pos.x += runSpeed * DirectionToTarget(Manager.player.transform.position) * Time.deltaTime;

        transform.position = pos;
        transform.localScale = new Vector3(-DirectionToTarget(Manager.player.transform.position), 1f, 1f);
        
        anim.SetFloat("Speed", 2);
    }

    void AttackJump()
    {
        // Looks 1.7 units ahead along the facing; when blocked the hound stays in place but the
        // attack timer keeps running.
        if(!IsObstacleInTheWay(new Vector2(transform.position.x + 1.7f * -transform.localScale.x, transform.position.y)))
        {
            pos = transform.position;
            pos.x += runSpeed * 2 * -transform.localScale.x * Time.deltaTime;
            transform.position = pos;
        }
    }

    /// <summary>
    /// Casts 10 units right, then left, against layerPlayerObstacles; only a hit on an object named
    /// Player sets aggro, so anything else in that mask hides the player.
    /// </summary>
    void CheckPlayerPresence()
    {   

        Vector2 point = new Vector2(transform.position.x + 0f, transform.position.y + 1);
        RaycastHit2D hitInfo = Physics2D.CapsuleCast(point, sizeOfRaycastingShape, CapsuleDirection2D.Horizontal, 0f, Vector2.right, 10f, layerPlayerObstacles);
        if (hitInfo.collider != null && hitInfo.transform.name == "Player")
        {
            aiBasic.aggred = true;
            return;
        }

        hitInfo = Physics2D.CapsuleCast(point, sizeOfRaycastingShape, CapsuleDirection2D.Horizontal, 0f, Vector2.left, 10f, layerPlayerObstacles);
        if (hitInfo.collider != null && hitInfo.transform.name == "Player")
        {
            aiBasic.aggred = true;
        }
    }

    bool CheckIfCanReachPlayer()
    {
        // Reachable means the player is within 4 units vertically of the hound's height shifted by
        // heightAdj and no obstacle lies across the horizontal gap.
        if (Mathf.Abs(Manager.player.transform.position.y - (transform.position.y + heightAdj)) > 4.0f)
        {
            return false;
        }
        if (IsObstacleInTheWay(Manager.player.transform.position))
        {
            return false;
        }

        return true;
    }

    void Attack()
    {
        source.Stop();
        source.PlayOneShot(attackSound);

        // Deals 10 damage, and clearing tryingToDealDamage afterwards limits each attack window to
        // one hit.
        targetGO.GetComponent<HealthChild>().Damage(10, targetGO.transform.position);

        tryingToDealDamage = false;
    }

    /// <summary>
    /// Cycles between walking for walkingTimeMax and idling for idleTimeMax, then rerolls the walk
    /// length, e.g. with a 3 second walk and idleTimeMax 2 the hound walks about 3 s and stands
    /// about 2 s.
    /// </summary>
    void DoNothing()
    {
        walkingTime += Time.deltaTime;
        if (walkingTime > walkingTimeMax)
        {
            
            idleTime += Time.deltaTime;
            if (idleTime > idleTimeMax)
            {
                walkingTimeMax = Random.Range(walkingRandomTimeMin, walkingRandomTimeMax);
                walkingTime = 0;
                idleTime = 0;
                // On the rollover frame the hound neither walks nor idles.
                return;
            }

            Idle();
            return;
        }
        Walk();
    }

    /// <summary>
    /// Steps at runSpeed; the speed argument only sets the animator parameter, and a blocked step
    /// leaves position and facing unchanged.
    /// </summary>
    void MoveForward(float _direction, float speed)
    {
        pos = transform.position;
        pos.x += runSpeed * _direction * Time.deltaTime;
        anim.SetFloat("Speed", speed);
        if (!IsObstacleInTheWay(new Vector2(pos.x + 1.7f * _direction, pos.y)))
        {
            transform.position = pos;
            transform.localScale = new Vector3(-_direction, 1f, 1f);
        }
    }

    void Walk()
    {
        anim.SetFloat("Speed", 1f);
        // Direction flips only once the hound has passed a bound, so it can overshoot by one
        // frame's step.
        if (transform.position.x < leftPosVect.x)
        {
            direction = 1;
        }
        if (transform.position.x > rightPosVect.x)
        {
            direction = -1;
        }

        pos = transform.position;
        pos.x += walkSpeed * direction * Time.deltaTime;

        if (!IsObstacleInTheWay(new Vector2(pos.x + 1.7f * direction, pos.y)))
        {
            transform.position = pos;
            transform.localScale = new Vector3(-direction, 1f, 1f);
        }
        else
        {
            // Turns around at an obstacle and idles for this frame instead of moving.
            direction *= -1;
            Idle();
        }
            
    }

    void Idle()
    {
        if (breatheDelay)
        {
            breatheDelayTime += Time.deltaTime;
            if (breatheDelayTime >= breatheDelayMax)
            {
                breatheDelayTime = 0;
                breatheDelay = false;
            }
        }

        // A sniff starts only when the source is silent and the previous sniff's delay has
        // expired, which spaces sniffs by at least breatheDelayMax.
        if (!source.isPlaying && breatheDelay == false)
        {
            source.Stop();
            source.PlayOneShot(sniffingSounds[Random.Range(0, sniffingSounds.Length)]);
            breatheDelay = true;
        }
        anim.SetFloat("Speed", 0f);
    }

    void BreatheSound()
    {
        soundRandomDelayTime += Time.deltaTime;
        // soundRandomDelay starts at 0, so the first call plays a breath at once; later gaps are
        // drawn between soundRandomDelayMin and soundRandomDelayMax.
        if(soundRandomDelayTime >= soundRandomDelay)
        {
            if (source.isPlaying) source.Stop();
            soundRandomDelayTime = 0;
            soundRandomDelay = Random.Range(
                    soundRandomDelayMin,
                    soundRandomDelayMax
                    );
            source.PlayOneShot(breatheSounds[Random.Range(0, breatheSounds.Length)]);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && tryingToDealDamage)
        {
            Attack();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState())
        {
            anim.SetFloat("Speed", 0f);
            return;
        }
        // Any change in health since the previous frame aggros the hound.
        if (healthLastFrame != health.health)
        {
            gameObject.GetComponent<AI_basic>().aggred = true;
        }

        if (aiBasic.spawningInProgress) // spawn in world animation
        {
            pos = transform.position;
            pos.x += runSpeed * DirectionToTarget(aiBasic.changeLayerPos) * Time.deltaTime;

            transform.position = pos;
            transform.localScale = new Vector3(-DirectionToTarget(aiBasic.changeLayerPos), 1f, 1f);

            anim.SetFloat("Speed", 2);
            // Arrival within 0.1 units ends the spawn run and moves the sprite to sorting order
            // 12.
            if (Mathf.Abs(pos.x - aiBasic.changeLayerPos.x) <= 0.1f)
            {

                spriteRenderer.sortingOrder = 12;
                aiBasic.spawningInProgress = false;
            }
            return;
        }
        else
        {
            if (!attacking)
            {
                // After a jump the hound keeps running along its facing before any aggro or reach
                // check resumes.
                if (afterJumpRun)
                {
                    afterJumpRunTime += Time.deltaTime;
                    if (afterJumpRunTime > afterJumpRunTimeMax)
                    {
                        afterJumpRun = false;
                        afterJumpRunTime = 0;
                        return;
                    }
                    MoveForward(-transform.localScale.x, runSpeed);
                    return;
                }

                if (aiBasic.aggred)
                {
                    if (CheckIfCanReachPlayer())
                    {
                        if (CanHitPlayer(jumpDistance))
                        {
                            // Facing toward the player is set once here; AttackJump then moves
                            // along it without re-aiming.
                            attacking = true;
                            anim.SetBool("Attacking", true);
                            anim.SetFloat("Speed", 0f);
                            transform.localScale = new Vector3(-DirectionToTarget(Manager.player.transform.position), 1f, 1f);
                        }
                        else
                        {
                            ChasePlayer();
                        }
                    }
                    else
                    {
                        // An aggred hound that cannot reach the player falls back to the patrol
                        // cycle but skips the presence casts.
                        BreatheSound();
                        DoNothing();
                    }
                }
                else
                {
                    BreatheSound();
                    CheckPlayerPresence();
                    DoNothing();
                }
                
            }
            else
            {
                // The jump lasts the jump clip's length, then StopAttack hands over to the
                // after-jump run.
                AttackJump();
                attackAnimationLenghtCurrent += Time.deltaTime;
                if (attackAnimationLenghtCurrent >= attackAnimationLenghtMax)
                {
                    StopAttack();
                    attackAnimationLenghtCurrent = 0;
                }
            }
        }

        healthLastFrame = health.health;
    }
}
