/*
 * Controls the player. Each frame, Update moves the player along the horizontal axis, handles
 * jumping and dragging movable objects, and changes a waves value from two buttons. The waves
 * value then drifts back and picks one of five dream states, which set the tint, the jump force
 * and a background flag. Collision and trigger callbacks set the flags Update reads: landings,
 * grab targets, checkpoints, tutorial exit and collectibles. Deaths go through OnPlayerDeath,
 * which either respawns at a checkpoint during the tutorial or shows a game-over sign and reloads
 * scene 0. Awake precomputes the dream section bounds from the loss limits and passes this player
 * to the audio singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
	// --- Public Properties ---
	public float WavesValue {
		get {
			return wavesValue;
		}
		set{ wavesValue = value; }
	}
	public bool IsPlayingTutorial {
		get { return isPlayingTutorial; }
		set { isPlayingTutorial = value; }
	}
	public Transform LastCheckpoint { get; set; }
	public float LowerLossLimit { get { return lowerLossLimit; } }
	public float UpperLossLimit { get { return upperLossLimit; } }

	public PlayerState State { get { return state; } }

	// --- Movement ---
	[Header("Movement")]
	[SerializeField] private string movementAxis;
	[SerializeField] private float movementSpeed;

	// --- Jump ---
	[Header("Jump")]
	[SerializeField] private string jumpButton;
	[SerializeField] private float jumpForceInDeepDream;
	[SerializeField] private float jumpForceInLucid;
	[SerializeField] private float jumpForceInNightmare;
	[SerializeField] private string jumpPlatformTag;

	// --- Object grabbing ---
	[Header("Object grabbing")]
	[SerializeField] private string grabButton;
	[SerializeField] private string movableObjectTag;

	// --- Waves settings ---
	[Header("Waves settings")]
	[SerializeField] private float waveIncreaseSpeed;
	[SerializeField] private float waveDecaySpeed;

	[SerializeField] private string increaseWavesButton;
	[SerializeField] private string decreaseWavesButton;

	[SerializeField] private float lowerLimit;
	[SerializeField] private float lowerLossLimit;
	[SerializeField] private float upperLimit;
	[SerializeField] private float upperLossLimit;

	// --- Color statuses ---
	[Header("Color statuses")]
	[SerializeField] private SpriteRenderer playerColorRenderer;
	[SerializeField] private float colorTransitionDuration;

	[SerializeField] private Color playerColorDeepSleep;
	[SerializeField] private Color playerColorDeepSleepToLucid;
	[SerializeField] private Color playerColorLucid;
	[SerializeField] private Color playerColorLucidToNightmare;
	[SerializeField] private Color playerColorNightmare;

	// --- Other settings ---
	[Header("Other settings")]
	[SerializeField] string checkpointTag;
	[SerializeField] string deathVolumeTag;
	[SerializeField] string exitTutorialTag;

    [SerializeField]
    private string collectibleTag;

    // --- Private stuff ---
    PlayerState state;
    int CollectibleCount { get; set; }
    Transform xform;
	Rigidbody2D rigidBody;
	bool isJumping;
	bool canGrab;
	bool isGrabbing;
	Transform grabbedXForm; // Holds a reference to the Transform of the object to be grabbed.
	float wavesValue;

	bool isPlayingTutorial;

	Vector3 startPosition;

	// Dream sections:
	// from 0 to 1 : Deep sleep
	// from 1 to 2 : Deep to Lucid
	// from 2 to 3 : Lucid
	// from 3 to 4 : Lucid to Nightmare
	// from 4 to 5 : Nightmare
	float[] dreamSections;

	BackgroundController background;

	Animator animator;
	SpriteRenderer[] renderers;
	float actualJumpForce;
	HeartController heart;
	GameObject game_over;

	void Awake()
	{
		xform = transform;
		rigidBody = GetComponent<Rigidbody2D> ();
		animator = GetComponent<Animator> ();

		isJumping = false;
		canGrab = false;
		isGrabbing = false;

		// The waves value starts halfway between lowerLimit and upperLimit; for example, limits -2
		// and 2 give 0.
		wavesValue = lowerLimit + (upperLimit - lowerLimit) / 2f;

		isPlayingTutorial = true;

		CollectibleCount = 0;

		GameObject backgroundObject = GameObject.Find ("BackgroundController");
		background = backgroundObject != null ? backgroundObject.GetComponent<BackgroundController>() : null;

		renderers = GetComponentsInChildren<SpriteRenderer> ();

		actualJumpForce = jumpForceInLucid;

		GameObject heartObject = GameObject.Find ("Heart");
		heart = heartObject != null ? heartObject.GetComponent<HeartController> () : null;

		// Requires an object named GameOver with a child of that name. The sign is hidden and
		// scaled to zero until a real game over.
		game_over = GameObject.Find ("GameOver").transform.FindChild ("Deeeeeead").gameObject;
		game_over.transform.localScale = Vector3.zero;
		game_over.SetActive (false);

		// Instance finds an existing AudioController or creates one under the SingletonContainer
		// object.
		MonoBehaviourSingleton<AudioController>.Instance.Init (this);

		float lossRange = upperLossLimit - lowerLossLimit;

		// Calculate dream sections
		float deepSleepPart = 0.1f;
		float deepToLucidUntilLucidPart = 0.3f;
		// The bounds run from 0 to lossRange. For lossRange 10 they are 0, 1, 4, 6, 9, 10: deep
		// sleep covers 0–1, the first transition 1–4, lucid 4–6, the second transition 6–9 and
		// nightmare 9–10.
		dreamSections = new float[] {
			0,
			lossRange * deepSleepPart,
			lossRange * (deepSleepPart + deepToLucidUntilLucidPart),
			lossRange * (1 - deepSleepPart - deepToLucidUntilLucidPart),
			lossRange * (1 - deepSleepPart),
			lossRange
		};


	}

	// Use this for initialization
	void Start()
	{
		startPosition = xform.position;
    }

	// Update is called once per frame
	void Update()
	{
		// Movement
		float dt = Time.deltaTime;
		// Movement is scaled by deltaTime and moves the transform directly along its local right,
		// not through the rigidbody.
		Vector3 movementVector = xform.right * Input.GetAxis(movementAxis) * movementSpeed * dt;
		xform.position += movementVector;

		// Set animations
		animator.SetBool ("IsMoving", movementVector != Vector3.zero);

		// Facing changes only while moving, so standing still keeps the last facing.
		foreach (SpriteRenderer renderer in renderers) {
			if (movementVector.x > 0f) {
				renderer.flipX = false;
			} else if (movementVector.x < 0f) {
				renderer.flipX = true;
			}
		}

		// Jump 
		if (Input.GetButtonDown(jumpButton) && !isJumping && !isGrabbing) {
			// isJumping is cleared only by a qualifying collision in OnCollisionEnter2D, which
			// allows one jump per landing. Jumping is also blocked while grabbing.
			isJumping = true;
			animator.SetBool ("IsJumping", true);
			rigidBody.AddForce(xform.up * actualJumpForce, ForceMode2D.Impulse);
		}

		// Grabbable objects
		if (Input.GetButton(grabButton) && canGrab)
		{
			// Rays reach 1 unit. The backward ray is cast only when no movable object is found
			// ahead.
			RaycastHit2D[] forwardHit = Physics2D.RaycastAll(xform.position, xform.right, 1f);

			var isCollidingForward = false;
			var isCollidingBackward = false;

			// see if there are any hits with the appropriate tag
			foreach (RaycastHit2D h in forwardHit) {
				if (h.transform.tag.Equals(movableObjectTag)) {
					isCollidingForward = true;
					break;
				}
			}
			if (!isCollidingForward) {
				foreach (RaycastHit2D h in Physics2D.RaycastAll(xform.position, -xform.right, 1f)) {
					if (h.transform.tag.Equals(movableObjectTag)) {
						isCollidingBackward = true;
					break;
				}
				}
			}

			// if there are appropriate collisions
			if (isCollidingForward || isCollidingBackward) {
				isGrabbing = true;
				// The grabbed object gets the same offset as the player this frame, so it is
				// dragged along.
				grabbedXForm.position += movementVector;

				// The action is a push when the object lies on the side the player moves toward,
				// and a pull when the player moves away from it. Horizontal movement within ±0.01
				// changes neither flag, so the previous flags stay.
				if ((grabbedXForm.position - xform.position).x > 0 && movementVector.x > 0.01f ||
					(grabbedXForm.position - xform.position).x < 0 && movementVector.x < -0.01f ){
					animator.SetBool ("IsPushing", true);
					animator.SetBool ("IsPulling", false);
				} else if ((grabbedXForm.position - xform.position).x < 0 && movementVector.x > 0.01f ||
					(grabbedXForm.position - xform.position).x > 0 && movementVector.x < -0.01f) {
					animator.SetBool ("IsPushing", false);
					animator.SetBool ("IsPulling", true);
				}
			} 

			// While grabbing, the player faces the object that the rays hit.
			foreach (SpriteRenderer renderer in renderers) {
				if (isCollidingForward) {
					renderer.flipX = false;
				} else if (isCollidingBackward) {
					renderer.flipX = true;
				}
			}
		} else {
			// Letting go of the button or losing contact with the object ends grabbing and clears
			// both animation flags.
			isGrabbing = false;
			animator.SetBool ("IsPushing", false);
			animator.SetBool ("IsPulling", false);
		}

		// Waves buttons
		float waveSpeedThisFrame = waveIncreaseSpeed * dt;
		if (Input.GetButton(increaseWavesButton))
		{
			waveSpeedThisFrame *= 1f;
		}
		else if (Input.GetButton(decreaseWavesButton)) {
			waveSpeedThisFrame *= -1f;
		}
		else
		{
			waveSpeedThisFrame *= 0f;
		}

		wavesValue += waveSpeedThisFrame;

		// Check if in respawning state
		if (wavesValue >= upperLossLimit || wavesValue <= lowerLossLimit)
		{
			// Reaching either loss limit, limits included, counts as a death.
			OnPlayerDeath ();
		} else {
			// Above upperLimit the value eases back toward upperLimit. Everywhere else it eases
			// toward lowerLossLimit, so without input it sinks toward death. The fraction covered
			// each frame is waveDecaySpeed·dt; for example, 0.5 × 0.02 gives 1% of the remaining
			// gap.
			if (Util.BetweenInclusive(wavesValue, upperLimit, upperLossLimit, true, false)) {
				wavesValue = Mathf.Lerp (wavesValue, upperLimit, waveDecaySpeed * dt);
			} else {
				wavesValue = Mathf.Lerp (wavesValue, lowerLossLimit, waveDecaySpeed * dt);
			}
		}

		// Get status
		float midWave = (upperLossLimit - lowerLossLimit) / 2f;

		// Each branch also requires a different current state, so the colour tween, jump force and
		// flag change fire once per entry into a section, not every frame.
		if (Util.BetweenInclusive (wavesValue + midWave, dreamSections [0], dreamSections [1], true, true) && state != PlayerState.DEEP_SLEEP) {
			state = PlayerState.DEEP_SLEEP;

			playerColorRenderer.DOColor (playerColorDeepSleep, colorTransitionDuration);
			actualJumpForce = jumpForceInDeepDream;
			if (background != null) {
				background.status_changed = true;
			}
		} else if (Util.BetweenInclusive (wavesValue + midWave, dreamSections [1], dreamSections [2], false, false) && state != PlayerState.DEEP_SLEEP_TO_LUCID) {
			state = PlayerState.DEEP_SLEEP_TO_LUCID;

			playerColorRenderer.DOColor (playerColorDeepSleepToLucid, colorTransitionDuration);
			// The transitional states use the average of the jump forces of their two neighbouring
			// states.
			actualJumpForce = (jumpForceInDeepDream + jumpForceInLucid) / 2f;
			if (background != null) {
				background.status_changed = true;
			}
		} else if (Util.BetweenInclusive (wavesValue + midWave, dreamSections [2], dreamSections [3], true, true) && state != PlayerState.LUCID) {
			state = PlayerState.LUCID;

			playerColorRenderer.DOColor (playerColorLucid, colorTransitionDuration);
			actualJumpForce = jumpForceInLucid;
			if (background != null) {
				background.status_changed = true;
			}
		} else if (Util.BetweenInclusive (wavesValue + midWave, dreamSections [3], dreamSections [4], false, false) && state != PlayerState.LUCID_TO_NIGHTMARE) {
			state = PlayerState.LUCID_TO_NIGHTMARE;

			playerColorRenderer.DOColor (playerColorLucidToNightmare, colorTransitionDuration);
			actualJumpForce = (jumpForceInNightmare + jumpForceInLucid) / 2f;
			if (background != null) {
				background.status_changed = true;
			}
		} else if (Util.BetweenInclusive (wavesValue + midWave, dreamSections [4], dreamSections [5], true, true) && state != PlayerState.NIGHTMARE) {
			state = PlayerState.NIGHTMARE;

			playerColorRenderer.DOColor (playerColorNightmare, colorTransitionDuration);
			actualJumpForce = jumpForceInNightmare;
			if (background != null) {
				background.status_changed = true;
			}
		}
	}


	void OnCollisionEnter2D(Collision2D other)
	{
		string otherTag = other.gameObject.tag;

		// && binds tighter than ||, so the condition reads as platform OR (movable object AND no
		// grab target). Landing on a movable object resets the jump only while no grab target is
		// held.
		if (otherTag.Equals(jumpPlatformTag) || (otherTag.Equals(movableObjectTag)) && grabbedXForm == null)
		{
			isJumping = false;
			animator.SetBool ("IsJumping", false);
		}

		if (otherTag.Equals(movableObjectTag))
		{
			canGrab = true;
			// The most recently touched movable object becomes the grab target.
			grabbedXForm = other.transform;
		}
	}
		

	void OnTriggerEnter2D(Collider2D other) {
		string otherTag = other.gameObject.tag;

		if (otherTag.Equals (checkpointTag)) {
			// Each checkpoint entered replaces the previous one.
			LastCheckpoint = other.transform;
		}

		if (otherTag.Equals (deathVolumeTag)) {
			OnPlayerDeath ();
		}

		if (otherTag.Equals (exitTutorialTag)) {
			isPlayingTutorial = false;
		}

        if (otherTag.Equals(collectibleTag))
        {
            CollectibleCount++;
            Destroy(other.gameObject);
            if (heart != null) {
                // Dividing by 4.0f keeps the result fractional; for example, 3 collectibles fill
                // the heart to 0.75.
                heart.StartFilling(CollectibleCount / 4.0f);
            }
        }
	}
		

	void OnCollisionExit2D(Collision2D other)
	{
		string otherTag = other.gameObject.tag;

		if (otherTag.Equals(movableObjectTag))
		{
			// Leaving any movable object clears the grab target, even if another one is still
			// being touched.
			canGrab = false;
			grabbedXForm = null;
		}
	}

	void OnPlayerDeath()
	{
		// Once the game-over sign shows, the game is already over: a wave held at a loss limit, or
		// a nightmare crate still touching, calls this every frame and must not start it again.
		if (game_over.activeInHierarchy) {
			return;
		}

		// This respawn only happens while the wave value is still strictly inside the loss limits,
		// for example when touching a death volume; otherwise the game-over sequence below runs.
		if (isPlayingTutorial && Util.Between (wavesValue, lowerLossLimit, upperLossLimit)) {
			// Without a checkpoint the player returns to the position recorded in Start, placed
			// one unit higher.
			Vector3 playerPosition = LastCheckpoint != null ? LastCheckpoint.position : startPosition;
			playerPosition.y++;
			xform.position = playerPosition;
			return;
		}

		// Activating the sign makes activeInHierarchy true, so later calls stop at the guard
		// above. The sign then grows from zero to full size in 0.2 s.
		game_over.SetActive(true);
		game_over.transform.DOScale (1f, 0.2f);
		StartCoroutine (GameIsOver ());
	}

	IEnumerator GameIsOver(){
		// One second after the sign appears, scene 0 starts loading asynchronously.
		yield return new WaitForSeconds (1f);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (0);
	}


	public void Kill() {
		// Gives other scripts a public way to trigger the same respawn or game-over logic.
		OnPlayerDeath ();
	}
}
