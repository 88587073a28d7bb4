/*
 * At Start, copies the speed matching Manager.difficulty into the linked PlayerController's
 * maxSpeed; any other difficulty value leaves maxSpeed as set on that controller.
 */
using UnityEngine;

public class PlayerDifficulty : MonoBehaviour {
    
    public float easySpeed;
    public float normalSpeed;
    public float hardSpeed;
    public PlayerController playerController;
    
    void Start() {
        if (Manager.difficulty == Difficult.Hard) {
            playerController.maxSpeed = hardSpeed;
        }
        if (Manager.difficulty == Difficult.normal) {
            playerController.maxSpeed = normalSpeed;
        }
        if (Manager.difficulty == Difficult.Easy) {
            playerController.maxSpeed = easySpeed;
        }
    }
}
