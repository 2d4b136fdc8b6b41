/*
 * Owns the in-game HUD: score text, remaining lives and the power gauge slider. Hospitals call
 * addScore and gaugeModify, and viruses call modifyLife and gaugeModify. The score is copied into
 * ScoreKeeper for the game-over screen, and reaching zero lives loads GameOver. Filling the gauge
 * starts berserk mode, a coroutine that tints the player red and sets isBerserk. It also speeds
 * three scrolling objects by half and drains the gauge before restoring everything.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDisplay : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] private TextMeshProUGUI lifeText;
    [SerializeField] private Slider powerGauge;
    [SerializeField] private BackgroundControl backgroundScrolling;
    [SerializeField] private BackgroundObject backgroundObject;
    [SerializeField] private BackgroundObject backgroundObjectVirus;
    private Player player;

    private int lifeRemain =3;
    private float powerDecreaseUnit = 35f;
    /// <summary>
    /// Static, so the value outlives scene reloads; Start sets it back to 0 for each new game.
    /// </summary>
    public static int scoreValue;

    private AudioManager audioManager;
    private ScoreKeeper scoreKeeper;

    private void Awake()
    {
        player = FindObjectOfType<Player>();
        audioManager = FindObjectOfType<AudioManager>();
        scoreKeeper = FindObjectOfType<ScoreKeeper>();
    }

    private void Start()
    {
        lifeText.text = lifeRemain.ToString();

        powerGauge.maxValue = 100f;
        powerGauge.value = 0f;

        scoreValue = 0;
        scoreText.text = scoreValue.ToString() +" cc";
    }

    public void addScore(int gainscore)
    {
        scoreValue += gainscore;

        int bloodLiter = scoreValue / 1000;

        if(bloodLiter !=0)
        {
            // Splits cc into litres and remainder, e.g. 1250 shows "1L 250cc"; below 1000 only the
            // cc figure is shown.
            scoreText.text = bloodLiter.ToString() + "L "  + (scoreValue - bloodLiter * 1000) + "cc";
        }
        else
        {
            scoreText.text = scoreValue.ToString() + " cc";
        }

        // Copied on every change so the score is already in ScoreKeeper when GameOver loads.
        scoreKeeper.playerScore = scoreValue;
    }




    public void modifyLife(int modifyLifePoint)
    {
        lifeRemain += modifyLifePoint;
        lifeText.text = lifeRemain.ToString();

        // Lives start at 3 and each virus hit passes -1, so the third hit loads GameOver.
        if (lifeRemain == 0)
        {
            SceneManager.LoadScene("GameOver");
        }
    }

    public void gaugeModify(int amount)
    {
        // The Slider clamps its value to its min and max, so overshoot settles at the maximum.
        powerGauge.value += amount;

        // The equality holds after clamping: 95 + 10 is stored as 100, which triggers berserk.
        if(powerGauge.value == powerGauge.maxValue)
        {
            berserkMode();
        }
    }

    private void berserkMode()
    {
        audioManager.playFireSound();
        StartCoroutine(berserkModeTime());
    }

    private IEnumerator berserkModeTime()
    {
        SpriteRenderer playerSprite = player.GetComponent<SpriteRenderer>();
        Color defaultColorPlayer = playerSprite.color;
        playerSprite.color = Color.red;

        player.isBerserk = true;
        player.fireEffect.SetActive(true);

        // The speeds are saved before being boosted and restored after the drain, so the 1.5x
        // factor is applied only once per berserk.
        float defaultBackgroundScrolling = backgroundScrolling.scrollSpeed;
        float defaultBackgroundObject = backgroundObject.scrollSpeed;
        float defaultBackgroundObjectVirus = backgroundObjectVirus.scrollSpeed;

        backgroundScrolling.scrollSpeed *= 1.5f;
        backgroundObject.scrollSpeed *= 1.5f;
        backgroundObjectVirus.scrollSpeed *= 1.5f;


        while (powerGauge.value >= 0)
        {
            // Drains 0.35 per step, and each WaitForSeconds lasts at least a frame, so a full
            // gauge of 100 takes 286 steps, about 4.8 s at 60 frames per second.
            powerGauge.value -= powerDecreaseUnit / 100;
            yield return new WaitForSeconds(.01f);
            if (powerGauge.value <= 0)
            {
                // While isBerserk is set, Hospital withholds gauge gain and VirusObject ignores
                // hits.
                player.isBerserk = false;
                player.fireEffect.SetActive(false);
                break;
            }
        }

        backgroundScrolling.scrollSpeed = defaultBackgroundScrolling;
        backgroundObject.scrollSpeed = defaultBackgroundObject;
        backgroundObjectVirus.scrollSpeed = defaultBackgroundObjectVirus;
        playerSprite.color = defaultColorPlayer;
    }



}
