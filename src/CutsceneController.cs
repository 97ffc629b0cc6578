/*
 * Plays a four-panel image cutscene and then deactivates its object. Start finds the children
 * First to Final and hides all but First by zeroing their alpha. It then builds one sequence in
 * which each panel stays for 1.5 s before the next fades in over 0.2 s, and at the end every child
 * fades out in turn.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CutsceneController : MonoBehaviour
{
    private Transform first;
    private Transform second;
    private Transform third;
    private Transform final;

    private float cutscene_time = 1.5f;

    private float animation_time = 0.2f;

    // Use this for initialization
    private void Start()
    {
        first = transform.FindChild("First");
        second = transform.FindChild("Second");
        third = transform.FindChild("Third");
        final = transform.FindChild("Final");

        // The hidden color reuses the RGB of Second, so Third and Final take Second's tint at
        // alpha 0.
        Color hiddenColor = second.GetComponent<Image>().color;

        hiddenColor.a = 0;

        second.GetComponent<Image>().color = hiddenColor;
        third.GetComponent<Image>().color = hiddenColor;
        final.GetComponent<Image>().color = hiddenColor;

        OpenAnimation();
    }

    private void OpenAnimation()
    {
        Sequence seq = DOTween.Sequence().OnComplete(OnCompleteAnimation);

        seq.AppendInterval(cutscene_time);
        seq.Append(second.GetComponent<Image>().DOFade(1, animation_time));

        seq.AppendInterval(cutscene_time);
        seq.Append(third.GetComponent<Image>().DOFade(1, animation_time));
        seq.AppendInterval(cutscene_time);

        seq.Append(final.GetComponent<Image>().DOFade(1, animation_time));
        seq.AppendInterval(cutscene_time);

        // The fade-outs are appended, so they run one after another; with four children that adds
        // 0.8 s before OnCompleteAnimation fires.
        foreach (Transform child in transform)
        {
            seq.Append(child.GetComponent<Image>().DOFade(0, animation_time));
        }
    }

    private void OnCompleteAnimation()
    {
        gameObject.SetActive(false);
    }
}
