/*
 * Drives an animated hole through Open and Close triggers and opens it on Start. Open with a delay
 * arms a timer that Update uses to close the hole once, while plain Open disarms any pending timed
 * close.
 */
using UnityEngine;

public class ShaftMinibossFireHole : MonoBehaviour
{
    private Animator anim;

    private bool closeAfterDelay;
    private float currentCloseAfterDelayTimer;
    private float currentCloseAfterDelayMax;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        Open();
    }

    public void Open()
    {
        anim.SetTrigger("Open");
        closeAfterDelay = false;
    }
    public void Open(float _closeDelay)
    {
        closeAfterDelay = true;
        currentCloseAfterDelayTimer = 0;
        currentCloseAfterDelayMax = _closeDelay;
        anim.SetTrigger("Open");
    }
    public void Close()
    {
        anim.SetTrigger("Close");
    }

    private void Update()
    {
        if (closeAfterDelay)
        {
            currentCloseAfterDelayTimer += Time.deltaTime;
            // Example: Open(2) closes the hole on the first frame at least 2 seconds later, then
            // clears the flag so Close fires only once.
            if(currentCloseAfterDelayTimer >= currentCloseAfterDelayMax)
            {
                closeAfterDelay = false;
                currentCloseAfterDelayTimer = 0;
                Close();
            }
        }
    }
}
