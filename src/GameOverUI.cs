/*
 * Reads the final score once at Start from the ScoreKeeper that survives scene loads. It writes
 * either a rich-text summary of blood donated and lives saved, or a retry prompt when the score is
 * zero or less.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI scoreText;
    private ScoreKeeper scoreKeeper;

    private void Start()
    {
        scoreKeeper = FindObjectOfType<ScoreKeeper>();

        // The score counts cc, so integer division splits it into whole litres; e.g. 2350 gives 2
        // L, and the text shows the remainder 2350 - 2000 = 350 cc.
        int bloodLiter = scoreKeeper.playerScore / 1000;

        if (scoreKeeper.playerScore > 0)
        {

            // The lives figure is integer math evaluated left to right: 2350 / 400 = 5, then 5 * 3
            // = 15.
            scoreText.text = "Your Donated a " + "<color=#ff0000ff>" + bloodLiter + "L " + (scoreKeeper.playerScore - bloodLiter * 1000) + "cc blood" + "</color>" + " to the hospital\n" + "You can save at least " + "<color=#008000ff>" + (scoreKeeper.playerScore / 400 * 3) + " life of people." + "</color>";
        }
        else
        {
            scoreText.text = "you don't donate any blood yet\nTry to play again!";
        }

    }

}
