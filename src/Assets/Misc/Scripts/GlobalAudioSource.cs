using UnityEngine;

public class GlobalAudioSource : MonoBehaviour
{
    public AudioClip _audio;
    
    // Start is called before the first frame update
    void Start()
    {
        // Manager.globalAudio must already be set, and the 0.05 s throttle still applies.
        Manager.globalAudio.PlaySound(_audio);
    }
}
