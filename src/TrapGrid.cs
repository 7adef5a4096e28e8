/*
 * Board tile hosting an IBaseTrap. SetTrap links the trap and the tile both ways and shows the
 * trap's sprite. Stage entry goes to the trap's OnEnter, a short click to its OnClick, and a long
 * press opens its description.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapGrid: IVesselLong
{
    private IBaseTrap trap;
    private Image image;

    public IBaseTrap Trap
    {
        get
        {
            return trap;
        }
    }

    private Image gridImage
    {
        get
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            return image;
        }
    }

    /// <summary>
    /// Must run before OnEnterStage or any click, since those read trap without a null check.
    /// </summary>
    public void SetTrap(IBaseTrap trap)
    {
        this.trap = trap;
        trap.grid = this;
        gridImage.sprite = trap.sprite;
    }

    public override void OnEnterStage()
    {
        //近处的物品才可以拾取
        if (trap.spriteName != "Hole")
        {
            //拾取物是陷阱时，是可以点到的
            groundItem.SetNearCanClick();
        }
        
        trap.OnEnter();
    }

    public virtual void OnPlayerUseSkillOrItem()
    {
        
    }

    protected override void OnShortClick()
    {
        trap.OnClick();
    }

    protected override void OnLongClick()
    {
        if (!string.IsNullOrEmpty(trap.DesKey))
        {
            GameFacade.Instance.ShowDesPanel(trap.DesKey);
        }
    }
}
