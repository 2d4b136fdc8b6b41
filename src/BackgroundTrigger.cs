/*
 * Raises a public flag when a Player-tagged collider enters this 2D trigger. BackgroundControl
 * polls the flag and clears it.
 */
using UnityEngine;

public class BackgroundTrigger : MonoBehaviour
{
	public bool isRepositionBackground;

	private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
			isRepositionBackground = true;
		}
    }
}
