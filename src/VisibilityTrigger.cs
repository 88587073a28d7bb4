/*
 * Tracks whether the player is inside its trigger and tells the BlackFog on its parent when the
 * player enters or leaves. Colliders are counted, so the player is out only when the last one
 * leaves. SetAllEnemiesActive switches the listed enemies on or off and skips destroyed ones.
 */
using UnityEngine;

public class VisibilityTrigger : MonoBehaviour
{
    //One room of the BlackFog: its fog sprite and trigger, and the enemies inside
    public GameObject[] enemies;

    public bool isPlayerInRoom;

    private BlackFog blackFog;
    /// <summary>
    /// With two player colliders inside, one leaving drops the count to 1 and the player still
    /// counts as in the room.
    /// </summary>
    private int playerColliders;

    void Start()
    {
        blackFog = transform.parent.GetComponent<BlackFog>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerColliders++;
            isPlayerInRoom = true;
            // Called for every player collider that enters, not only the first.
            blackFog.PlayerEnterArea();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") && --playerColliders == 0)
        {
            isPlayerInRoom = false;
            blackFog.PlayerLeaveArea();
        }
    }

    public void SetAllEnemiesActive(bool active)
    {
        foreach (GameObject enemy in enemies)
        {
            if (enemy != null)
            {
                enemy.SetActive(active);
            }
        }
    }
}
