/*
 * Keeps the player's remaining lives in the static Manager.lives, which outlives scene loads, and
 * turns each death into a lost life. An unpaused frame with health at or below zero takes one life
 * and counts it in Statisctic.livesLost. It then loads the GameOver scene when no lives are left,
 * and otherwise refills health to its maximum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public int lives;

    Health health;

    void Start()
    {
        health = GetComponent<Health>();

        //A new game starts with the difficulty's lives
        if (Manager.lives == -1)
        {
            switch (Manager.difficulty)
            {
                case Difficult.Easy:
                    Manager.lives = Manager.defaultLivesEasy;
                    break;
                case Difficult.normal:
                    Manager.lives = Manager.defaultLivesNormal;
                    break;
                case Difficult.Hard:
                    Manager.lives = Manager.defaultLivesHard;
                    break;
            }
        }
        lives = Manager.lives;
    }

    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }

        if (health.health <= 0)
        {
            lives--;
            Manager.lives = lives;
            Statisctic.livesLost++;
            if (lives <= 0)
            {
                SceneManager.LoadScene("GameOver");
                return;
            }
            // Refilling here keeps the next frame from counting the same death again.
            health.health = health.GetMaxHealth();
        }
    }
}
