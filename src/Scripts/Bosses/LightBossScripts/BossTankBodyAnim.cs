using UnityEngine;

public class BossTankBodyAnim : MonoBehaviour
{
    public Animator animTrack, animBody;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Uses the absolute value, so running the tracks in reverse also counts as moving. Below
        // 0.1 the body idles.
        if (Mathf.Abs(animTrack.GetFloat("Speed")) >= 0.1f)
        {
            animBody.SetBool("Move", true);
        }
        else
        {
            animBody.SetBool("Move", false);
        }
	}
}
