/*
 * On start, moves the object 60 units down over one second, speeding up as it goes.
 */
using DG.Tweening;
using UnityEngine;
public class GuillotineAnim : MonoBehaviour
{
    private void Start()
    {
        transform.DOLocalMove(transform.localPosition + Vector3.down * 60, 1).SetEase(Ease.InQuad);

    }
}
