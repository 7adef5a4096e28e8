/*
 * Slides image to its local origin in 0.3 seconds, then spawns a KeyLight anim there and fades
 * image out in 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Hammer : MonoBehaviour
{
    public Image image;

    private void Start()
    {
        image.transform.DOLocalMove(Vector3.zero, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            GameFacade.Instance.GetAnim(AnimType.KeyLight, image.transform.position);
            image.DOFade(0, 0.2f);

        });

    }
}
