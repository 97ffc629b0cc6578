/*
 * Wraps DOTween so other code can fade an Image's color or alpha, or scale a transform, through
 * one shared instance. Each method starts a tween and returns at once, and the tween then runs
 * over the given seconds. The ScaleTo overloads add, in turn, an ease, a completion callback and
 * looping.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AnimationManager : MonoBehaviourSingleton<AnimationManager>
{
	public void ColorFading(GameObject go, Color to, float time)
	{
		go.GetComponent<Image>().DOColor(to, time);
	}

	public void AlphaFading(GameObject go, float endValue, float time)
	{
		go.GetComponent<Image>().DOFade(endValue, time);
	}

	public void ScaleTo(GameObject go, float endValue, float time)
	{
		go.transform.DOScale(endValue, time);
	}

	public void ScaleTo(GameObject go, float endValue, float time, Ease type)
	{
		go.transform.DOScale(endValue, time).SetEase(type);
	}
	public void ScaleTo(GameObject go, float endValue, float time, 
        Ease type, TweenCallback func)
	{
		go.transform.DOScale(endValue, time).SetEase(type).OnComplete(func);
	}

	/// <summary>
	/// When loop is false the object is scaled once, with the ease and the callback.
	/// </summary>
	public void ScaleTo(GameObject go, float endValue, float time, 
        Ease type, TweenCallback func, bool loop, int loops, LoopType loopType)
	{
		if (loop)
		{
			// OnComplete fires only after every loop has finished, so with loops set to -1 func
			// never runs.
			go.transform.DOScale(endValue, time).SetEase(type).OnComplete(func).SetLoops(loops, loopType);
		}
		else
		{
			ScaleTo(go, endValue, time, type, func);
		}
	}
}
