/*
 * Pickup that, when touched by a Player-tagged collider, plays the gather sound, removes itself
 * and switches on the player's shield sprite and isShieldOn flag.
 */
using UnityEngine;

public class Brand : MonoBehaviour
{
	private AudioManager audioManager;

	private void Awake()
    {
		audioManager = FindObjectOfType<AudioManager>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			audioManager.playGatherBrandSound();
			// Destroy takes effect at the end of the frame, so the shield lines below still run.
			Destroy(this.gameObject);
			Player player = other.GetComponent<Player>();
			if (player != null)
			{
				player.shieldOn();
				player.isShieldOn = true;
			}
		}
	}
}
