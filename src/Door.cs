/*
 * Level exit: OpenDoor slides the two halves 30 units apart, and a click advances to the next
 * floor only after that tween has finished. Start caches the halves' resting positions, which
 * Reset restores, so Start must have run before either is called.
 */
using UnityEngine;
using DG.Tweening;
public class Door : IVessel
{
    private bool isOpen;
    public EnvironmentController env;
    private Transform Right;
    private Transform Left;
    private Vector3 startR;
    private Vector3 startL;
    private void Start()
    {
        Right = transform.Find("right");
        Left = transform.Find("left");
        startR = Right.localPosition;
        startL = Left.localPosition;
    }
    protected override void OnShortClick()
    {
        if (isOpen)
        {
            GoNext();
            GameFacade.Instance.PlaySound("进入下一层");
        }
    }

    public void OpenDoor()
    {
        GameFacade.Instance.PlaySound("开门");
        Right.DOLocalMoveX(startR.x + 30, 0.3f);
        Left.DOLocalMoveX(startL.x - 30, 0.3f).OnComplete(() =>
        {
            isOpen = true;
        });
    }

    public void GoNext()
    {
        // Cleared first so that later clicks can't call GoNextStage a second time.
        isOpen = false;
        env.GoNextStage();
    }
    public override void Reset()
    {
        gameObject.SetActive(true);
        Right.localPosition = startR;
        Left.localPosition = startL;
        isOpen = false;
    }
}
