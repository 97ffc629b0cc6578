/*
 * Grows a heart image's fill toward a target amount. Start empties the Filled child, and
 * StartFilling runs a coroutine for up to ten seconds that clamps the fill at the target and sets
 * it exactly at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HeartController : MonoBehaviour
{
   public Image heart;

    private float animation_time = 10;

    // Use this for initialization
    public void Start()
    {
        heart = transform.FindChild("Filled").GetComponent<Image>();
        heart.fillAmount = 0;
    }

    public void StartFilling(float f)
    {
        StartCoroutine(CoFillHeart(f));
    }

    private IEnumerator CoFillHeart(float count)
    {
        float currentTime = 0f;
        while (currentTime < animation_time)
        {
            // Each step adds count × currentTime/16, so the steps grow over time; for example,
            // count 1 at 8 s adds 0.5 in that frame.
            heart.fillAmount +=  Mathf.Lerp(0f, count, currentTime / 16);
            currentTime += Time.deltaTime;

            if (heart.fillAmount >= count)
            {
                heart.fillAmount = count;
            }

            yield return new WaitForEndOfFrame();
        }

        heart.fillAmount = count;
    }
}
