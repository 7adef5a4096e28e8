/*
 * Ballista trap tile: a click opens a direction picker, and the chosen direction fires an arrow
 * from its grid. OnClick opens the arrow panel with Fire as the callback. Fire spawns the arrow
 * bullet and passes the grid's ground item and the direction to GameFacade.Fire. It then hides the
 * grid and plays a sound.
 */
using UnityEngine;

public class Ballista : IBaseTrap
{
    /// <summary>
    /// Static, so every Ballista instance shares it; once it is true, the description panel is not
    /// shown again for this trap type.
    /// </summary>
    static bool hasIntroduce;
    
    public Ballista()
    {
        spriteName = "Ballista";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG9";
    }
    protected override bool HasIntroduce
    {
        get
        {
            if(hasIntroduce == false)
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
        GameFacade.Instance.ShowArrowPanel(Fire, grid.transform.position);
    }

    public void Fire(Direction dir)
    {
        switch (dir)
        {
            case Direction.Up:
                // The bullet aims 20 units from the grid in the chosen direction; for example, a
                // grid at (3, 5, 0) firing Up aims at (3, 25, 0).
                GameFacade.Instance.GetBullet(BulletType.Arrow, grid.transform.position, grid.transform.position + Vector3.up * 20, null);
                break;

            case Direction.Down:
                GameFacade.Instance.GetBullet(BulletType.Arrow, grid.transform.position, grid.transform.position + Vector3.down * 20, null);
                break;

            case Direction.Left:
                GameFacade.Instance.GetBullet(BulletType.Arrow, grid.transform.position, grid.transform.position + Vector3.left * 20, null);
                break;

            case Direction.Right:
                GameFacade.Instance.GetBullet(BulletType.Arrow, grid.transform.position, grid.transform.position + Vector3.right * 20, null);
                break;

            default:
                break;
        }

        GroundItem groundItem = grid.groundItem;
        GameFacade.Instance.Fire(groundItem, dir);
        grid.gameObject.SetActive(false);
        GameFacade.Instance.PlaySound("弩车");
    }
}
