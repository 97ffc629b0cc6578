/*
 * Forces the Collectible tag onto its object in Awake, so tag lookups find it.
 */
using UnityEngine;

public class CollectibleController : MonoBehaviour
{
    // Use this for initialization
    private void Awake()
    {
        if (tag != "Collectible")
        {
            tag = "Collectible";
        }
    }
}
