/*
 * Forces the Checkpoint tag onto its object in Awake and hides its sprite from Start onward.
 */
using UnityEngine;

public class CheckpointController : MonoBehaviour
{
    private SpriteRenderer renderer;

    private void Awake()
    {
        if (tag != "Checkpoint")
        {
            tag = "Checkpoint";
        }

        renderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        renderer.enabled = false;
    }
}
