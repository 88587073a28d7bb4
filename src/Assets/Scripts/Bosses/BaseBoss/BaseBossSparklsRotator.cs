/*
 * Copies parentTransform's rotation on every frame, and also its position when changePos is set.
 */
using UnityEngine;

public class BaseBossSparklsRotator : MonoBehaviour
{
    public Transform parentTransform;
    public bool changePos;
    void Start(){
        
    }

    // Update is called once per frame
    void Update(){
        if(changePos){
            transform.position = parentTransform.position;
        }
        transform.rotation = parentTransform.rotation;
    }
}
