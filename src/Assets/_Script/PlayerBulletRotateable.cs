/*
 * Drives a player bullet spawned at one of eight fixed 45° headings. Start matches the heading to
 * a sprite, flip and sprite class, then jitters the spawn position and angle. Each Update advances
 * the bullet along its local right axis. Each step box-casts ahead on layerMask: a hit damages
 * enemies or damageables, moves the bullet up to the hit, and marks it for removal on the next
 * Update, which also spawns an optional impact prefab. A separate cast on miscMask damages at most
 * one Misc object per bullet without stopping it, and after one frame ChangeSprite hides the flash
 * and swaps in the full-size sprite.
 */
using UnityEngine;

public class PlayerBulletRotateable : MonoBehaviour {
    public Transform flash;
    public SpriteRenderer spriteRenderer;
    public Sprite rotateSpriteDiagonal;
    public Sprite rotateSpriteUp;
    public Sprite rotateSpriteForward;
    public Sprite rotateSpriteDiagonalSmall;
    public Sprite rotateSpriteUpSmall;
    public Sprite rotateSpriteForwardSmall;
    /// <summary>
    /// Width and height of the box swept by every cast in Move; the box is cast with angle 0, so it
    /// stays axis-aligned in world space whatever the bullet's rotation.
    /// </summary>
    public Vector2 sizeOfRaycastingShape;
    
    public GameObject impactDefault;
    public float speed;
    public float maxLifeTime;
    /// <summary>
    /// randomSpawn and randomAngle are half-widths: SwitchRotation draws a sideways offset in
    /// [-randomSpawn, randomSpawn] along transform.up and an angle in [-randomAngle, randomAngle]
    /// degrees, e.g. randomAngle 3 on a 45° shot gives 42° to 48°.
    /// </summary>
    public float randomSpawn;
    public float randomAngle;

    public float currentLifeTime;
    public int damage;
    /// <summary>
    /// layerMask hits stop the bullet; miscMask hits only take damage and let it pass.
    /// </summary>
    public LayerMask layerMask;
    public LayerMask miscMask;
    
    /// <summary>
    /// Set by Move on a layerMask hit; the following Update then spawns the impact and destroys the
    /// bullet instead of moving it.
    /// </summary>
    private bool needToDestroy;
    private bool spriteChanged;
    private bool oneFrameWaited;
    /// <summary>
    /// Caps Misc damage to one object for the bullet's whole life, across both branches of Move.
    /// </summary>
    private bool miscHitted;
    /// <summary>
    /// 0, 45 or 90, set by SwitchRotation to pick the full-size sprite in ChangeSprite; stays at
    /// its default 0 when no heading band matched.
    /// </summary>
    private int spriteRot;
    private RaycastHit2D hit;
    private RaycastHit2D[] hitMisc;

    private void Start() {
        currentLifeTime = 0f;
        SwitchRotation();   
    }

    private void SwitchRotation() {
        Vector3 position;
        // eulerAngles.z reads back in [0, 360), so each check below is a ±1° band around a
        // multiple of 45. The bands don't overlap and _rotateZ is read only once, so the jitter
        // applied inside one branch cannot make a later branch match. A heading such as 30°
        // matches none and keeps its sprite, position and rotation.
        float _rotateZ = transform.rotation.eulerAngles.z;
        Quaternion rotation = transform.rotation;
        // All eight branches share this shape: offset sideways, jitter the angle, choose the small
        // sprite when one is assigned, record the sprite class and set flips for the mirrored
        // headings.
        if (_rotateZ > 44f & _rotateZ < 46f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            // Quaternion is a struct, so the edited copy takes effect only because the next line
            // writes it back to transform.rotation.
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteDiagonalSmall != null) {
                spriteRenderer.sprite = rotateSpriteDiagonalSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteDiagonal;
            }
            spriteRot = 45;
        }
        // Covers both sides of zero: [0, 1) and (359, 360).
        if ((_rotateZ > -1f & _rotateZ < 1f) | _rotateZ > 359f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteForwardSmall != null) {
                spriteRenderer.sprite = rotateSpriteForwardSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteForward;
            }
            spriteRot = 0;
        }
        if (_rotateZ < 316f & _rotateZ > 314f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteDiagonalSmall != null) {
                spriteRenderer.sprite = rotateSpriteDiagonalSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteDiagonal;
            }
            spriteRot = 45;
            spriteRenderer.flipY = true;
        }
        if (_rotateZ < 271f & _rotateZ > 269f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteUpSmall != null) {
                spriteRenderer.sprite = rotateSpriteUpSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteUp;
            }
            spriteRot = 90;
            spriteRenderer.flipY = true;
        }
        // 225° flips both axes of the diagonal sprite, 135° flips only X and 315° only Y, so one
        // diagonal image serves all four diagonals; 270° and 180° likewise mirror the up and
        // forward sprites.
        if (_rotateZ < 226f & _rotateZ > 224f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteDiagonalSmall != null) {
                spriteRenderer.sprite = rotateSpriteDiagonalSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteDiagonal;
            }
            spriteRenderer.flipY = true;
            spriteRenderer.flipX = true;
            spriteRot = 45;
        }
        if (_rotateZ < 181f & _rotateZ > 179f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteForwardSmall != null) {
                spriteRenderer.sprite = rotateSpriteForwardSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteForward;
            }
            spriteRenderer.flipX = true;
            spriteRot = 0;
        }
        if (_rotateZ > 134f & _rotateZ < 136f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteDiagonalSmall != null) {
                spriteRenderer.sprite = rotateSpriteDiagonalSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteDiagonal;
            }
            spriteRenderer.flipX = true;
            spriteRot = 45;
        }
        if (_rotateZ > 89f & _rotateZ < 91f) {
            position = transform.position;
            position += transform.up * Random.Range(-randomSpawn, randomSpawn);
            transform.position = position;
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z + Random.Range(-randomAngle, randomAngle));
            transform.rotation = rotation;
            if (rotateSpriteUpSmall != null) {
                spriteRenderer.sprite = rotateSpriteUpSmall;
            } else {
                spriteRenderer.sprite = rotateSpriteUp;
            }
            spriteRot = 90;
        }
    }

    /// <summary>
    /// Unity calls this once no camera renders the sprite, so a bullet leaving the view is removed
    /// without spawning an impact.
    /// </summary>
    private void OnBecameInvisible() {
        Destroy(gameObject);
    }

    private void Move() {
        // Sweeps the box forward by this frame's travel, speed * Time.deltaTime; e.g. speed 30
        // over a 0.02 s frame covers 0.6 units.
        hit = Physics2D.BoxCast(transform.position, sizeOfRaycastingShape, 0f, transform.right, speed * Time.deltaTime, layerMask);
        if (hit.collider != null) {
            // Only Enemy- and Damageable-tagged colliders take damage; any other layerMask hit
            // still stops the bullet.
            if (hit.collider.CompareTag("Enemy") || hit.collider.CompareTag("Damageable")) {
                hit.collider.gameObject.GetComponent<HealthChild>().Damage(damage, hit.point);
            }
            // Advances by the straight-line distance to the hit point but along the bullet's own
            // heading; e.g. from (0,0) with the hit point at (0.4,0.1) the bullet moves about 0.41
            // units along transform.right.
            Vector3 distance = hit.point - (Vector2)transform.position;
            transform.position = transform.position + (transform.right * distance.magnitude);
            
            needToDestroy = true;
            if (!miscHitted) {
                // hit.point minus distance is the pre-move position, so this cast sweeps only the
                // stretch up to the hit, and Misc objects beyond the stopping point are not
                // damaged.
                hitMisc = Physics2D.BoxCastAll(hit.point - (Vector2)distance, sizeOfRaycastingShape, 0f, transform.right, distance.magnitude, miscMask);
                foreach (RaycastHit2D _hit in hitMisc) {
                    // The miscHitted check ends damage after the first non-null result, so only
                    // one Misc object is hit even if several overlap.
                    if (_hit.collider != null && !miscHitted) {
                        _hit.collider.gameObject.GetComponent<Misc>().Damage(damage);
                        miscHitted = true;
                    }
                }
                
                return;
            }
        } else  {
            // Moves first and then casts from the new position, so this Misc sweep covers the path
            // ahead that the next frame will travel.
            transform.position += transform.right * speed * Time.deltaTime;
            if (!miscHitted) {
                hitMisc = Physics2D.BoxCastAll(transform.position, sizeOfRaycastingShape, 0f, transform.right, speed * Time.deltaTime, miscMask);
                foreach (RaycastHit2D _hit in hitMisc) {
                    if (_hit.collider != null && !miscHitted) {
                        _hit.collider.gameObject.GetComponent<Misc>().Damage(damage);
                        miscHitted = true;
                    }
                }
            }
        }
    }

    private void ChangeSprite() {
        // The first call only sets the flag, so the small sprite chosen in SwitchRotation shows
        // for one frame before the full-size sprite replaces it; spriteChanged makes the swap
        // happen once.
        if (!oneFrameWaited) {
            oneFrameWaited = true;
        } else if (!spriteChanged) {
            if (flash != null) {
                flash.gameObject.SetActive(false); 
            }
            // The flip flags set in SwitchRotation are untouched here, so the full sprite keeps
            // the mirrored orientation.
            if (spriteRot == 0) {
                spriteRenderer.sprite = rotateSpriteForward; 
            } 
            if (spriteRot == 45) {
                spriteRenderer.sprite = rotateSpriteDiagonal; 
            } 
            if (spriteRot == 90) {
                spriteRenderer.sprite = rotateSpriteUp; 
            }
            spriteChanged = true;
        }
    }
    
    private void Update() {
        ChangeSprite();
        // A hit found in Move is rendered for one frame at the stop point; the impact and
        // destruction happen on the next Update.
        if (!needToDestroy) {
            // Lifetime counts frame time actually simulated, e.g. maxLifeTime 0.5 at 60 fps gives
            // about 30 moves; with maxLifeTime 0 the bullet never moves and expires on its first
            // Update.
            if (currentLifeTime < maxLifeTime) {
                currentLifeTime += Time.deltaTime;
                Move();
            } else {
                if (impactDefault != null) {
                    // The optional impact prefab takes the bullet's position and its jittered
                    // rotation.
                    Instantiate(impactDefault, transform.position, transform.rotation);
                }
                Destroy(gameObject);
            }
        } else {
            if (impactDefault != null) {
                Instantiate(impactDefault, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
    }
}
