/*
 * Forces the DeathVolume tag onto its object in Awake.
 */
using UnityEngine;

public class DeathVolumeController : MonoBehaviour
{
    // Use this for initialization
    private void Awake()
    {
        if (tag != "DeathVolume")
        {
            tag = "DeathVolume";
        }
    }
}
