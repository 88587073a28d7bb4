/*
 * Animates the boss remains and ends the level. Start spawns a blood object at every child of
 * explPos and explPosBack. Update drops the object with growing speed until it rests at stopY,
 * while EndLevel counts time on every frame regardless of the fall.
 */
using UnityEngine;

public class BaseBossCorpses : MonoBehaviour
{
    public float stopY;
    public float speed;
    public float speedIncrement;
    private Vector3 pos;
    private bool stop;
    public GameObject bloodGO;
    public Transform explPos;
    public Transform explPosBack;
    public GameObject levelEndLabel;
    public float startScreenTimeMax;
    public float startEndLabelMax;
    private float startScreenTimeCurrent;
    private bool isEndLabelSpanwed;

    void Start(){
        foreach (Transform child in explPos){
            Instantiate(bloodGO, child.position, child.rotation);
        }
        foreach (Transform child in explPosBack){
            Instantiate(bloodGO, child.position, child.rotation);
        }
    }
    
    void EndLevel()
    {
        startScreenTimeCurrent += Time.deltaTime;
        // The label is spawned only once, at the main camera's position and rotation, after
        // startEndLabelMax seconds.
        if(!isEndLabelSpanwed && startScreenTimeCurrent >= startEndLabelMax){
            isEndLabelSpanwed = true;
            GameObject tempGO = Instantiate(levelEndLabel, Camera.main.transform.position, Camera.main.transform.rotation);
        }
        // From startScreenTimeMax on, this call repeats on every frame for as long as the object
        // exists.
        if(startScreenTimeCurrent >= startScreenTimeMax){
            Statisctic.SavePlayerStats("Start");
        }
    }


	void Update()
	{
        EndLevel();
		if(stop){
			return;
		}
		pos = transform.position;
		pos.y -= speed * Time.deltaTime;
		speed += speedIncrement * Time.deltaTime;
		// Clamps to stopY; after that the fall is skipped, but EndLevel still runs.
		if(pos.y <= stopY){
			stop = true;
			pos.y = stopY;
		}
		transform.position = pos;

	}
}
