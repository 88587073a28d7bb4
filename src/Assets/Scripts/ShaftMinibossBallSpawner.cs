/*
 * Emits balls from this position every spawnDelayMax seconds, each travelling in dirX and parented
 * under destroyableParent. A counter makes every plasmaBallNumber-th spawn a plasma ball, which
 * also receives the start and finish x positions from the scene markers, unless plasmaBanned
 * limits output to ordinary balls.
 */
using UnityEngine;

public class ShaftMinibossBallSpawner : MonoBehaviour
{
    public float spawnDelayMax;
    public float spawnDelayMaxNormal;
    public float spawnDelayMaxEasy;
    private float spawnDelayCurrent;

    public GameObject ballPrefab;
    public GameObject plasmaBallPrefab;
    public GameObject destroyableParent;

    public int dirX;
    public int plasmaBallNumber;
    private int currentPlasmaBallNumber;
    public Transform destroyPosX;
    public Transform startPosX;
    public Transform finishPosX;
    public bool plasmaBanned;

    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        // A fixed count of -1 that is never incremented stays below any plasmaBallNumber of zero
        // or more, so only ordinary balls spawn.
        if(plasmaBanned)
            currentPlasmaBallNumber = -1;
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                spawnDelayMax = spawnDelayMaxEasy;
                break;
            case Difficult.normal:
                spawnDelayMax = spawnDelayMaxNormal;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        spawnDelayCurrent += Time.deltaTime;
        if (spawnDelayCurrent >= spawnDelayMax)
        {
            // Counting before the check gives a cycle: with plasmaBallNumber 3 the counts run 1
            // ball, 2 ball, 3 plasma, then reset to 0.
            if(!plasmaBanned)
                currentPlasmaBallNumber ++;
            spawnDelayCurrent = 0;
            if(currentPlasmaBallNumber < plasmaBallNumber)
            {
                GameObject ballGO = Instantiate(ballPrefab, transform.position, transform.rotation);
                ballGO.GetComponent<ShaftMinibossBall>().SetUpFlyer(dirX, destroyPosX.transform.position.x);
                ballGO.transform.parent = destroyableParent.transform;
            }
            else
            {
                currentPlasmaBallNumber = 0;
                GameObject ballGO = Instantiate(plasmaBallPrefab, transform.position, transform.rotation);
                ballGO.GetComponent<ShaftMinibossPlasmaBall>().SetUpFlyer(dirX, destroyPosX.transform.position.x, startPosX.position.x, finishPosX.position.x);
                ballGO.transform.parent = destroyableParent.transform;
            }
        }
    }
}
