/*
 * Plays a clip and destroys its object when playback ends. The global overload can hand the clip
 * to Manager.globalAudio and then waits for the clip's length. Every other path plays the clip on
 * this object's AudioSource and waits until that source stops playing.
 */
using UnityEngine;

public class SelfDestroySound : MonoBehaviour
{
    private AudioSource source;
    private float lifetime;
    private float lifetimeMax;
    private bool bylifetime;
    public void SetUpSound(AudioClip _audio, bool _global)
    {
        if(_global)
        {
            // Only this branch sets bylifetime, since the clip plays elsewhere and there is no
            // local source to poll.
            bylifetime = true;
            lifetimeMax = _audio.length;
            Manager.globalAudio.PlaySound(_audio);
        }
        else
        {
            source = GetComponent<AudioSource>();
            lifetimeMax = _audio.length;
            source.clip = _audio;
            source.Play();
        }
    }
    public void SetUpSound(AudioClip _audio)
    {
        source = GetComponent<AudioSource>();
        lifetimeMax = _audio.length;
        source.clip = _audio;
        source.Play();
    }
    public void SetUpSound(AudioClip _audio, float _volume)
    {
        source = GetComponent<AudioSource>();
        lifetimeMax = _audio.length;
        source.volume = _volume;
        source.clip = _audio;
        source.Play();
    }
    void Update()
    {
        if (bylifetime)
        {
            lifetime += Time.deltaTime;
            if (lifetime > lifetimeMax)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // The source is fetched here as well, so an object that never had SetUpSound called is
            // removed as soon as its AudioSource is not playing.
            if(source == null)
            {
                source = GetComponent<AudioSource>();
            }
            if (!source.isPlaying)
            {
                Destroy(gameObject);
            }
        }
    }
}
