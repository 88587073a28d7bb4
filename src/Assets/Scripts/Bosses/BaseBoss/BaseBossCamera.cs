using UnityEngine;

public class BaseBossCamera : MonoBehaviour
{
	public GameObject parallax;
	public GameObject boss;
	public ChasePlayerCamera cameraMain;
	public float yPos;
    // Start is called before the first frame update
    void Start(){
        
    }

    // Update is called once per frame
    void LateUpdate(){
        // One-shot trigger: once the camera descends to yPos, it is pinned there, the chase camera
        // is blocked, the boss and the parallax follow start, and this object is removed so it
        // never fires again.
        if(cameraMain.transform.position.y <= yPos){
        	boss.SetActive(true);
        	cameraMain.blocked = true;
        	Vector3 pos = cameraMain.transform.position;
	        pos.y = yPos;
	        cameraMain.transform.position = pos;
	        parallax.GetComponent<BaseBossParallax>().isFollowingCamera = true;
	        Destroy(this.gameObject);
        }
    }
}
