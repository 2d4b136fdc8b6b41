/*
 * Hazard that reacts to a Player-tagged collider unless that player is still blinking from an
 * earlier hit. On such contact it destroys itself. In berserk mode nothing else happens, and a
 * shield is used up in place of damage. Otherwise the player loses a life, the gauge changes by
 * gaugePowerAmount and the blink starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VirusObject : MonoBehaviour
{
	[SerializeField] private float timeBeforeDestroy = 10f;
	[SerializeField] private GameObject layerToSpawn;
	[SerializeField] private int gaugePowerAmount = -20;
	private UIDisplay uIDisplay;
	private AudioManager audioManager;
    

	void Start()
	{
		audioManager = FindObjectOfType<AudioManager>();
		uIDisplay = FindObjectOfType<UIDisplay>();
		Destroy(this.gameObject, timeBeforeDestroy);

	}
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
			Player player = other.GetComponent<Player>();

            if (player != null && !player.gotHit)
			{
				Destroy(this.gameObject);
				if (!player.isBerserk)
				{
					if (!player.isShieldOn)
					{
						audioManager.playGotHitVirusSound();
					}

					if (player.isShieldOn)
					{
						player.isShieldOn = false;
						player.shieldOff();
						return;
					}
					if (!player.gotHit)
					{
						uIDisplay.modifyLife(-1);
						uIDisplay.gaugeModify(gaugePowerAmount);
						// Set before getHit starts the blink, which clears it at the end, so other
						// viruses touched during the blink do nothing.
						player.gotHit = true;
						player.getHit();
					}

				}
			}
        }
    }

}
