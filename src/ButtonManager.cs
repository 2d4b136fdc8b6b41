/*
 * Public handlers for UI buttons: restarting the InGame scene, returning to the title, pausing,
 * resuming and quitting. Pause and resume set Time.timeScale, which stops or restores scaled time
 * and WaitForSeconds waits. Restarting and returning to the title both zero the persistent
 * ScoreKeeper score before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    public void tryAgain()
    {
        ScoreKeeper scoreKeeper = FindObjectOfType<ScoreKeeper>();
        if (scoreKeeper != null)
        {
            scoreKeeper.playerScore = 0; // Reset score to 0
        }
        
        SceneManager.LoadScene("InGame");
    }

    public void titleScreen()
    {
        // Time.timeScale is static and survives scene loads, so resetting it here keeps a pause
        // set by PauseGame from carrying into the title scene; tryAgain leaves it unchanged.
        Time.timeScale = 1;
        FindObjectOfType<ScoreKeeper>().playerScore = 0; // Reset score to 0
        SceneManager.LoadScene("TitleScreen");
    }

    public void PauseGame()
    {
        Time.timeScale = 0; // Stop the game
    }

    public void quitGame()
    {
        Application.Quit();
    }

    public void ResumeGame()
    {
        Time.timeScale = 1; // Resume the game
    }
}
