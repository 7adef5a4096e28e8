/*
 * Collectible key: a click plays a pickup effect, fades the key out after a one-second delay, asks
 * the environment to fly it to the door, and spins it each frame until the environment stops the
 * spin.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoorKey : IVessel
{
    public Image image;
    public EnvironmentController env;

    public bool rotateIt;
    public int speed;
    protected override void OnShortClick()
    {
        GameFacade.Instance.GetAnim(AnimType.KeyLight, transform.position);
        GameFacade.Instance.PlaySound("拾取钥匙");
        // Turning off raycasts stops a second click from restarting the sequence.
        image.raycastTarget = false;
        image.DOFade(0, 0.3f).SetEase(Ease.Linear).SetDelay(1);
        env.OpenDoor();
        rotateIt = true;
    }
    public override void Reset()
    {
        transform.rotation = Quaternion.identity;
        gameObject.SetActive(true);
        image.color = Color.white;
        image.raycastTarget = true;
    }
    public override void OnEnterStage()
    {
        base.OnEnterStage();
        gameObject.SetActive(true);
        // Adding white lifts an alpha that was faded to 0 back to 1.
        image.color += Color.white;
        image.raycastTarget = true;
    }

    protected override void Update()
    {
        base.Update();
        if (rotateIt)
        {
            transform.Rotate(Vector3.forward * speed);
        }
    }
}
