/*
 * Moves this object left each frame by scrollSpeed units per second, independent of frame rate
 * through Time.deltaTime.
 */
using UnityEngine;

public class BackgroundObject : MonoBehaviour
{
	[SerializeField] public float scrollSpeed = 1f;

	void Update()
	{
		transform.position -= new Vector3(scrollSpeed * Time.deltaTime, 0f, 0f);
	}
}
