using UnityEngine;

public class PlayerDifficulty : MonoBehaviour {
    
    public float easySpeed;
    public float normalSpeed;
    public float hardSpeed;
    public PlayerController playerController;
    
    void Start() {
        if (Manager.difficulty == 2) {
            playerController.maxSpeed = hardSpeed;
        }
        if (Manager.difficulty == 1) {
            playerController.maxSpeed = normalSpeed;
        }
        if (Manager.difficulty == 0) {
            playerController.maxSpeed = easySpeed;
        }
    }
}
