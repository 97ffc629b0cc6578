/*
 * Fades three groups of background sprites, the children of the calm, lucid and nightmare objects,
 * to match the player's state. When the public status_changed flag is true, Update picks the block
 * for the current state, starts two-second fades on each child's SpriteRenderer and clears the
 * flag. The transition states show both neighbouring layers at half alpha.
 */
using DG.Tweening;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    private PlayerController player;

    //Indentifier for animations on the background
    public GameObject lucid;
    public GameObject nightmare;
    public GameObject calm;

    /// <summary>
    /// Acts as a one-shot request: each block clears it, so the fades start once rather than every
    /// frame. In a state with no block the flag stays set until the player reaches a state that has
    /// one.
    /// </summary>
    public bool status_changed = false;
    private float animation_time = 2f;

    // Use this for initialization
    public void Start()
    {
        // Needs a scene object named exactly Player that carries a PlayerController. The player
        // checks in Update also skip the work once that controller is destroyed, because Unity
        // treats a destroyed object as false.
        player = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (player && status_changed && player.State == PlayerState.DEEP_SLEEP)
        {
            foreach (Transform child in calm.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(1f, animation_time);
            }

            foreach (Transform child in lucid.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(0f, animation_time);
            }

            status_changed = false;
        }

        if (player && status_changed && player.State == PlayerState.LUCID)
        {
            foreach (Transform child in lucid.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(1f, animation_time);
            }

            foreach (Transform child in nightmare.transform)
            {
                // Only sprites that still have some alpha are faded out, so layers that are
                // already hidden get no new tween.
                if (child.GetComponent<SpriteRenderer>().color.a > 0)
                {
                    child.GetComponent<SpriteRenderer>().DOFade(0f, animation_time);
                }
            }

            foreach (Transform child in calm.transform)
            {
                if (child.GetComponent<SpriteRenderer>().color.a > 0)
                {
                    child.GetComponent<SpriteRenderer>().DOFade(0f, animation_time);
                }
            }

            status_changed = false;
        }

        if (player && status_changed && player.State == PlayerState.NIGHTMARE)
        {
            foreach (Transform child in lucid.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(0f, animation_time);
            }

            foreach (Transform child in nightmare.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(1f, animation_time);
            }

            status_changed = false;
        }

        // Lucid and nightmare meet at 0.5 alpha, a midpoint between the two looks; the calm layer
        // keeps whatever alpha it has.
        if (player && status_changed && player.State == PlayerState.LUCID_TO_NIGHTMARE)
        {
            foreach (Transform child in lucid.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(0.5f, animation_time);
            }

            foreach (Transform child in nightmare.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(0.5f, animation_time);
            }
            status_changed = false;
        }

        if (player && status_changed && player.State == PlayerState.DEEP_SLEEP_TO_LUCID)
        {
            foreach (Transform child in lucid.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(0.5f, animation_time);
            }

            foreach (Transform child in calm.transform)
            {
                child.GetComponent<SpriteRenderer>().DOFade(0.5f, animation_time);
            }

            status_changed = false;
        }
    }
}
