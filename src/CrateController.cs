/*
 * Runs a crate whose look and physics follow the player's dream state: a rising balloon in deep
 * sleep, a physical crate when lucid and a deadly obsidian block in nightmare. Update searches for
 * the tagged player until one exists. After that, each frame it moves the crate and, on a state
 * change, fades between the three sprites. Contact with the player switches kinematic mode, raises
 * the player's wave value on hard impacts, or kills the player.
 */
using DG.Tweening;
using UnityEngine;

public class CrateController : MonoBehaviour
{
    [SerializeField]
    private float waveIncreaseOnHit;

    [SerializeField]
    private float floatingSpeedAsBalloon;

    [SerializeField]
    private SpriteRenderer balloonRenderer;

    [SerializeField]
    private SpriteRenderer crateRenderer;

    [SerializeField]
    private SpriteRenderer obsidianRenderer;

    [SerializeField]
    private float fadeDuration;

    private Rigidbody2D rigidBody;
    private PlayerController playerController;
    private Transform xform;

    private PlayerState prevState;

    /// <summary>
    /// Holds the upward speed used in deep sleep. It becomes floatingSpeedAsBalloon while the
    /// player touches the crate and returns to 0 when contact ends.
    /// </summary>
    private float actualBalloonSpeed;

    // Use this for initialization
    private void Awake()
    {
        actualBalloonSpeed = 0;
        xform = transform;
    }

    private void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (playerController == null)
        {
            FindPlayer();
        }
        else
        {
            ExecuteLogic();
        }
    }

    /// <summary>
    /// Collision can fire before FindPlayer has run; the contact then waits for the player to be found.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
    {
        if (other.transform.tag.Equals("Player") && playerController != null)
        {
            switch (playerController.State)
            {
                case PlayerState.DEEP_SLEEP:
                    // A kinematic body ignores gravity and forces, so in this state the crate
                    // moves only through the position change in ExecuteLogic.
                    rigidBody.isKinematic = true;
                    actualBalloonSpeed = floatingSpeedAsBalloon;
                    break;

                case PlayerState.LUCID:
                    rigidBody.isKinematic = false;
                    // Only hits faster than 3 units per second vertically count. This runs on
                    // every contact step, so one fast contact can add waveIncreaseOnHit more than
                    // once.
                    if (Mathf.Abs(rigidBody.velocity.y) > 3.0f)
                    {
                        playerController.WavesValue += waveIncreaseOnHit;
                    }
                    break;

                case PlayerState.NIGHTMARE:
                    playerController.Kill();
                    break;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            actualBalloonSpeed = 0;
        }
    }

    void FindPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Once the player is found, prevState is seeded with its current state, so no fade runs on
        // the first frame.
        playerController = player != null ? player.GetComponent<PlayerController>() : null;
        if (playerController == null)
        {
            Debug.Log("Waiting for player to spawn...");
        }
        else
        {
            prevState = playerController.State;
        }
    }

    private void ExecuteLogic()
    {
        if (playerController.State == PlayerState.DEEP_SLEEP)
        {
            // Moves along the crate's own up axis: for example, speed 2 for 0.5 s gives 1 unit.
            xform.position += xform.up * actualBalloonSpeed * Time.deltaTime;
        }

        // The transition states have no case, but they still update prevState.
        if (prevState != playerController.State)
        {
            switch (playerController.State)
            {
                case PlayerState.DEEP_SLEEP:
                    balloonRenderer.DOFade(1f, fadeDuration);
                    crateRenderer.DOFade(0f, fadeDuration);
                    obsidianRenderer.DOFade(0f, fadeDuration);
                    break;

                case PlayerState.LUCID:
                    balloonRenderer.DOFade(0f, fadeDuration);
                    crateRenderer.DOFade(1f, fadeDuration);
                    obsidianRenderer.DOFade(0f, fadeDuration);
                    break;

                case PlayerState.NIGHTMARE:
                    balloonRenderer.DOFade(0f, fadeDuration);
                    crateRenderer.DOFade(0f, fadeDuration);
                    obsidianRenderer.DOFade(1f, fadeDuration);
                    break;
            }

            prevState = playerController.State;
        }

    }
}
