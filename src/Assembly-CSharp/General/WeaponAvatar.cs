/*
 * HUD picture that pops up to show a newly chosen weapon and then slides away. Awake registers the
 * instance in Manager.weaponAvatar. ChangeAvatar swaps the sprite, snaps the rect to the bottom
 * and starts three phases that Update runs in order: it rises at 1000 units per second to y 50,
 * waits 1.5 s, then sinks back to y -70. From -70 the rise covers 120 units, which takes about
 * 0.12 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponAvatar : MonoBehaviour
{
    public Image image;

    float bottomPos = -70f, topPos = 50f;
    float speed = 1000f;
    float currentWaitingTime;
    float maxWaitingTime = 1.5f;

    RectTransform rectTransform;

    bool isAnimated;
    bool isWaiting;
    bool isAnimatedBack;

    Vector2 pos;

    private void Awake()
    {
        rectTransform = transform.GetComponent<RectTransform>();
        Manager.weaponAvatar = this;
    }

    public void ChangeAvatar(Sprite _image)
    {
        image.sprite = _image;
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, bottomPos);
        isAnimated = true;
        isWaiting = false;
        isAnimatedBack = false;
        currentWaitingTime = 0f;
    }

    // Update is called once per frame
    void Update ()
    {
        // The phases are separate ifs, so when one ends, the next also runs in the same frame.
        if (isAnimated)
        {
            pos = rectTransform.anchoredPosition;
            pos.y += speed * Time.deltaTime;
            if (pos.y >= topPos)
            {
                pos.y = topPos;
                isAnimated = false;
                isWaiting = true;
            }
            rectTransform.anchoredPosition = pos;
        }
        if (isWaiting)
        {
            currentWaitingTime += Time.deltaTime;
            if (currentWaitingTime >= maxWaitingTime)
            {
                isWaiting = false;
                isAnimatedBack = true;
            }
        }
        if (isAnimatedBack)
        {
            pos = rectTransform.anchoredPosition;
            pos.y -= speed * Time.deltaTime;
            if (pos.y <= bottomPos)
            {
                pos.y = bottomPos;
                isAnimatedBack = false;
            }
            rectTransform.anchoredPosition = pos;
        }
    }
}
