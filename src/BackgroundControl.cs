/*
 * Scrolls one background object left each frame at scrollSpeed units per second. Once the
 * BackgroundTrigger flag reports that the player touched it, the object snaps back to the world
 * origin and the flag is cleared, so each touch causes one reset.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour
{
	/// <summary>
	/// Public because UIDisplay multiplies it by 1.5 during berserk mode and restores it
	/// afterwards.
	/// </summary>
	[SerializeField] public float scrollSpeed = 1f;
	[SerializeField] private GameObject scrollingBackground;
	private BackgroundTrigger backgroundTrigger;

	void Awake()
	{
		backgroundTrigger = FindObjectOfType<BackgroundTrigger>();
	}

	void Update()
	{
		scrollingBackground.transform.position -= new Vector3(scrollSpeed * Time.deltaTime, 0f, 0f);

		RepositionBackground();
	}

	void RepositionBackground()
    {
		if (backgroundTrigger.isRepositionBackground)
        {
			scrollingBackground.transform.position = Vector3.zero;
			backgroundTrigger.isRepositionBackground = false;
        }
    }
}
