/*
 * Shows two equal DOTween forms, the DOMove shortcut and the generic DOTween.To, each moving a
 * cube by (-2, 2) and back in endless one-second yoyo loops.
 */
using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;

    public Transform cubeB;

    // Use this for initialization
    private void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);


        cubeA.DOMove(new Vector3(-2, 2), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
