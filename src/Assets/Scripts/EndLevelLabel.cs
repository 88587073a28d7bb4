/*
 * Animates an end-of-level label made of two words. The left word slides right to leftPos and the
 * right word slides left to rightPos. On arrival, each word swaps to its "on" sprite, with Russian
 * variants when the language is "Русский", and the left word's arrival also turns on the
 * particles. Once both words have stopped, the label waits waitingTimeMax seconds, then lifts both
 * words until the right one rises above y 50 and destroys itself.
 */
using UnityEngine;

public class EndLevelLabel : MonoBehaviour
{
    public GameObject particles;
    public Sprite leftOn;
    public Sprite rightOn;
    public Sprite leftOnRus;
    public Sprite rightOnRus;
    public SpriteRenderer leftSpRenderer;
    public SpriteRenderer rightSpRenderer;

    public float speed;
    public float speedUp;
    public float leftPos;
    public float rightPos;
    public float waitingTimeMax;

    private float waitingTimeCurrent;

    public Transform leftWord;
    public Transform rightWord;

    public bool movingHorLeft;
    public bool movingHorRight;

    // Start is called before the first frame update
    void Start()
    {
        movingHorLeft = true;
        movingHorRight = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (movingHorLeft)
        {
            Vector3 vec = leftWord.localPosition;
            vec.x += Time.deltaTime * speed;
            // Clamps to the target so a large frame step cannot overshoot; e.g. speed 10 at 0.02 s
            // moves 0.2 units per frame.
            if (vec.x >= leftPos)
            {
                vec.x = leftPos;
                leftWord.localPosition = vec;
                movingHorLeft = false;
                // The sprite choice happens once, at the moment of arrival, so the language is
                // read only then.
                if (ControlManager.controlManager.language == "Русский")
                {
                    leftSpRenderer.sprite = leftOnRus;
                }
                else
                {
                    leftSpRenderer.sprite = leftOn;
                }
                particles.SetActive(true);
            }
            else
            {
                leftWord.localPosition = vec;
            }
        }
        if (movingHorRight)
        {
            Vector3 vec = rightWord.localPosition;
            vec.x -= Time.deltaTime * speed;
            if (vec.x <= rightPos)
            {
                vec.x = rightPos;
                rightWord.localPosition = vec;
                movingHorRight = false;
                if (ControlManager.controlManager.language == "Русский")
                {
                    rightSpRenderer.sprite = rightOnRus;
                }
                else
                {
                    rightSpRenderer.sprite = rightOn;
                }
            }
            else
            {
                rightWord.localPosition = vec;
            }
        }
        // The wait starts only after both words have clamped in place, so the lift never begins
        // mid-slide.
        if (!movingHorLeft && !movingHorRight)
        {
            waitingTimeCurrent += Time.deltaTime;
            if (waitingTimeCurrent >= waitingTimeMax)
            {
                Vector3 vec = rightWord.localPosition;
                vec.y += speedUp * Time.deltaTime;
                rightWord.localPosition = vec;
                float rightY = vec.y;

                vec = leftWord.localPosition;
                vec.y += speedUp * Time.deltaTime;
                leftWord.localPosition = vec;
                // Only the right word's height decides when the label is destroyed; both words
                // rise at the same rate.
                if (rightY > 50)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
