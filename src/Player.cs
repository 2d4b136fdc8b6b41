/*
 * Moves the player between a list of lane points in response to Input System messages. It also
 * holds flags that other scripts read and set: gotHit, isBerserk, pushedGainButton and isShieldOn.
 * OnJump and OnDown only start a move; Update then slides the player toward the target lane each
 * frame and commits currentLayer on arrival. Each move start locks input for a short realtime
 * delay. A hit starts a blink coroutine that clears gotHit when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	[SerializeField] private List<Transform> layerPoint;
	[SerializeField] private float jumpSpeed = 10f;
	[SerializeField] private float delayForControl = .25f;
	[SerializeField] private GameObject shieldSprite;
	[SerializeField] private Button pauseButton;
	[SerializeField] public GameObject fireEffect;
	private bool canControl = true;
	private bool jumping = false;
	public bool gotHit = false;
	public bool isBerserk;
	public bool pushedGainButton;
	public bool isShieldOn;
	private bool isInsideObject;
	/// <summary>
	/// Direction of the move in progress, +1 for up and -1 for down; added to currentLayer to index
	/// the target lane.
	/// </summary>
	private int upAndDown = 1;
	/// <summary>
	/// Index into layerPoint; starts at 0, and OnJump/OnDown keep it within 0..2, so layerPoint
	/// needs at least three entries.
	/// </summary>
	private int currentLayer;
	private Animator animator;
	private Rigidbody2D myrigidbody;
	private AudioManager audioManager;

	void Awake()
    {
		audioManager = FindObjectOfType<AudioManager>();
		animator = GetComponent<Animator>();
		myrigidbody = GetComponent<Rigidbody2D>();
	}


    private void Start()
    {
		shieldSprite.SetActive(false);
		fireEffect.SetActive(false);
	}

    private void Update()
    {
        CheckLayerPosition();
	}

	private void CheckLayerPosition()
	{
		if (jumping)
		{
			var positionMove = layerPoint[currentLayer + upAndDown].position;
			transform.position = Vector2.MoveTowards(transform.position, positionMove, jumpSpeed * Time.deltaTime);

			// MoveTowards returns the target itself once it is within one step, so the arrival
			// test passes on the final frame of the move.
			if (transform.position == positionMove)
			{
				currentLayer += upAndDown;
						
				animator.SetBool("isJump", false);
				jumping = false;
			}
		}
		
	}

	private IEnumerator DelayAfterJump()
	{
		// Realtime wait, so the input lockout still ends while Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(delayForControl);
		canControl = true;
	}

	/// <summary>
	/// Records the press only while inside a Hospital trigger; Hospital reads the flag and clears
	/// it when it pays out.
	/// </summary>
	private void OnGain(InputValue value)
    {
		if (isInsideObject)
		{
			pushedGainButton = value.isPressed;
		}
    }

	private void OnPause(InputValue value)
    {
		// Pause input invokes the on-screen button's click listeners, so both routes run the same
		// handlers.
		pauseButton.onClick.Invoke();
    }

	private void OnJump(InputValue value)
    {
		// Moving up is allowed only below the top lane (index 2), and only when no move is running
		// and no lockout is active.
		if (currentLayer < 2 && !jumping && canControl)
			{
				audioManager.playJumpSound();
				animator.SetBool("isJump", true);
				jumping = true;
				upAndDown = 1;
			canControl = false;
			StartCoroutine(DelayAfterJump());
		}
    }
		

	private void OnDown(InputValue value)
	{
		// Moving down mirrors moving up: it needs a lane below (index above 0) and sets the
		// direction to -1.
		if (currentLayer > 0 && !jumping && canControl)
			{
			audioManager.playJumpSound();
			animator.SetBool("isJump", true);
				jumping = true;
				upAndDown = -1;
			canControl = false;
			StartCoroutine(DelayAfterJump());
		}
    }

	private void OnTriggerStay2D(Collider2D other)
	{
		// Set on every physics step spent inside a Hospital; OnTriggerExit2D clears both flags, so
		// a press cannot carry out of the hospital.
		if (other.tag == "Hospital")
		{
			isInsideObject = true;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Hospital")
		{
			isInsideObject = false;
			pushedGainButton = false;
		}
	}

	public void shieldOn()
    {
		shieldSprite.SetActive(true);
    }

	public void shieldOff()
    {
		shieldSprite.SetActive(false);
	}

    public void getHit()
    {
		StartCoroutine(delayAfterHit());
    }

	IEnumerator delayAfterHit()
    {
		SpriteRenderer playerSprite = GetComponent<SpriteRenderer>();
		Color defaultColor = playerSprite.color;
		// Five blink cycles of 0.2 s each give about one second of realtime; VirusObject ignores
		// contacts while gotHit is still true.
		for (int hitcount = 0; hitcount < 5; hitcount++)
        {
			playerSprite.color = new Color(1f, 1f, 1f, 0f);
			yield return new WaitForSecondsRealtime(.1f);
			playerSprite.color = defaultColor;
			yield return new WaitForSecondsRealtime(.1f);
		}
		gotHit = false;
    }
}
