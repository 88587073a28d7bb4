/*
 * While isFollowingCamera is set (BaseBossCamera sets it), keeps the layer at BaseBoss05's
 * unshaken camera position plus the offset temp, so shakes don't move it.
 */
using UnityEngine;

public class BaseBossParallax : MonoBehaviour
{
    public BaseBoss05 baseBoss05;
    public bool isFollowingCamera;
    public Vector3 temp;
    void Start(){
        
    }

    void Update(){
        if(isFollowingCamera){
            transform.position = baseBoss05.RealCameraPos() + temp;
        }
    }
}
