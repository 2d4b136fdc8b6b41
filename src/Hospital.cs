/*
 * Drop-off point that destroys itself timeBeforeDestroy seconds after Start. While the player
 * stays inside its trigger with the gain button pressed, it pays out once: it plays a sound, turns
 * gray, adds score and, outside berserk mode, raises the power gauge. WaveConfig reads
 * layerToSpawn from the prefab through GetLayerToSpawn to decide which lane Spawner places this
 * hospital on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Hospital : MonoBehaviour
{
    [SerializeField] private int score = 10;
    [SerializeField] private int gaugeUpPoint = 10;
    [SerializeField] private float timeBeforeDestroy = 10f; 
	[SerializeField] private GameObject layerToSpawn;
	/// <summary>
	/// Makes the payout one-shot per hospital; because it is serialized, a prefab saved with it set
	/// to true never pays out.
	/// </summary>
	[SerializeField] private bool isPushed;
    private Player player;
    private UIDisplay myUI;
    private AudioManager audioManager;
    private SpriteRenderer hospitalSprite;


    void Awake()
    {
        audioManager = FindObjectOfType<AudioManager>();
        player = FindObjectOfType<Player>();
        myUI = FindObjectOfType<UIDisplay>();
    }

    void Start()
    {
        Destroy(gameObject, timeBeforeDestroy);
        hospitalSprite = GetComponent<SpriteRenderer>();
    }

 
    /// <summary>
    /// Uses Stay rather than Enter so that a press made at any time while overlapping is noticed.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" && player.pushedGainButton && !isPushed)
        {
            audioManager.playGiveBloodSound();
            isPushed = true;
            hospitalSprite.color = Color.gray;
            myUI.addScore(score);
            if (!player.isBerserk)
            {
                myUI.gaugeModify(gaugeUpPoint);
            }

            // Clears the player's flag to consume the press, so one press pays only one hospital.
            player.pushedGainButton = false;
        }
    }

     public Transform GetLayerToSpawn()
    {
		return layerToSpawn.transform;
    }

}
