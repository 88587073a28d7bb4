/*
 * While isTrailing is set, every trailTimeMax seconds spawns a fader copy of each listed sprite at
 * this object's position, one unit further along Z. Each copy takes on the source's sprite, alpha,
 * sorting order, flip and this object's scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSpeedTrail : MonoBehaviour
{
    public List<SpriteRenderer> listOfSpRenderers;
    public bool isTrailing;
	public float trailTimeMax;
	private float trailTimeCurrent;

	public GameObject fader;
    // Use this for initialization
    void Start()
    {
    }

    void Trail(SpriteRenderer mySprite)
    {
        // Sprites whose alpha is not exactly 1 are skipped and leave no copy.
        if(mySprite.color.a != 1)
        {
          return;
        }
        GameObject _newFader;
        _newFader = Instantiate(fader, new Vector3(transform.position.x, transform.position.y, transform.position.z + 1), Quaternion.identity);
        SpriteRenderer _newFaderSprite = _newFader.GetComponent<SpriteRenderer>();
        _newFaderSprite.sprite = mySprite.sprite;
        // Keeps the fader prefab's own RGB and takes only alpha from the source, which is 1 after
        // the check above.
        _newFaderSprite.color = new Color(_newFaderSprite.color.r, _newFaderSprite.color.g , _newFaderSprite.color.b, mySprite.color.a);
        _newFaderSprite.sortingOrder = mySprite.sortingOrder;
        _newFaderSprite.flipX = mySprite.flipX;
        _newFader.transform.localScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if(isTrailing)
         {
			trailTimeCurrent += Time.deltaTime;
			// For example, trailTimeMax 0.05 gives about 20 snapshots a second; resetting to 0
			// drops any leftover time.
			if (trailTimeCurrent >= trailTimeMax) {
				trailTimeCurrent = 0;
				foreach (SpriteRenderer _sprite in listOfSpRenderers) {
					Trail (_sprite);
				}
			}
        }
    }
}
