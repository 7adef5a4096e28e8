/*
 * Cannon trap tile: a click opens a direction picker, and the chosen direction spawns a rotated
 * gun animation. It then asks GameFacade to open the line of ground from the grid's ground item in
 * that direction, plays a sound and hides the grid.
 */
using UnityEngine;

public class GunCar : IBaseTrap
{
    static bool hasIntroduce;
    
    public GunCar()
    {
        spriteName = "GunCar";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG11";
    }

    protected override bool HasIntroduce
    {
        get
        {
            if (hasIntroduce == false)
            {
                hasIntroduce = SaveHalper.Load(spriteName);
                if (hasIntroduce)
                {
                    return true;
                }
                else
                {
                    hasIntroduce = true;
                    SaveHalper.Save(spriteName, true);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }

    public override void OnClick()
    {
        GameFacade.Instance.ShowArrowPanel(OpenGround, grid.transform.position);
    }

    public void OpenGround(Direction dir)
    {
        GameObject gunAnim = GameFacade.Instance.GetAnim(AnimType.Gun, grid.transform.position);
        // Rotation is about the z axis: Down turns -90, Up +90 and Left 180. Right falls to the
        // default case with no turn, so the animation's unrotated facing is the Right case.
        switch (dir)
        {
            case Direction.Down:
                gunAnim.transform.Rotate(-Vector3.forward * 90);
                break;

            case Direction.Up:
                gunAnim.transform.Rotate(Vector3.forward * 90);
                break;

            case Direction.Left:
                gunAnim.transform.Rotate(Vector3.forward * 180);
                break;

            default:
                break;
        }

        GroundItem groundItem = grid.groundItem;
        GameFacade.Instance.OpenLineGround(groundItem, dir);
        GameFacade.Instance.PlaySound("大炮");
        grid.gameObject.SetActive(false);
    }
}
