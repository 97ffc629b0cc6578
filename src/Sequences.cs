using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    // Use this for initialization
    private void Start()
    {
        // Using this method we will create a new Sequence
        Sequence mySequence = DOTween.Sequence();

        mySequence.Append(target.DOMoveY(2, 1));//Then Append meaning after
        // Join starts the rotation together with the preceding move, so both take the same second.
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));//Use Join after an Append to simultaneously an animation

        mySequence.Append(target.DOScaleY(0.2f, 1));

        //Using Insert helps to place an animation at a specific point.
        //Instead of using SetDelay you should use this method
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration(true)).SetRelative());
        // Four yoyo loops end where the sequence started, as an even count plays forward and back
        // twice.
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
