/*
 * Registers itself in Manager as globalAudio or globalAudio2, depending on number. It plays clips
 * through its source with a 0.05 s cooldown and drops requests that arrive sooner.
 */
using UnityEngine;

public class GlobalAudio : MonoBehaviour
{
    public AudioSource source;
    public int number;
    private float counter;
    // Start is called before the first frame update
    void Start()
    {
        if(number == 1)
        {
            Manager.globalAudio = this;
        }
        if(number == 2)
        {
            Manager.globalAudio2 = this;
        }
    }

    public void PlaySound(AudioClip _clip)
    {
        if (counter > 0.05)
        {
            // Stop cuts off whatever the source is playing before the new one-shot starts.
            source.Stop();
            
            source.PlayOneShot(_clip);
            counter = 0f;
        }
    }
    private void Update()
    {
        counter += Time.deltaTime;
        // The counter wraps to 0 every 5 s, so a request just after the wrap is dropped. For
        // example, counter 4.99 becomes 5.0 and resets to 0, then any call within 0.05 s is
        // ignored.
        if (counter >= 5f)
        {
            counter = 0f;
        }
    }
}
