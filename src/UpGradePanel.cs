/*
 * Level-up choice. Show brings the panel to the front with Decide disabled, and picking a side
 * enables it. Decide gives the player +1 attack for left or +10 max HP for right through
 * GameFacade, then pops the panel and resets choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpGradePanel : BasePanel
{
    public GameObject outlineLeft;
    public GameObject outlineRight;
    public Button decideButton;
    private int choice=-1;

    public override void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        decideButton.interactable = false;
    }

    public void OnClickLeft()
    {
        outlineRight.SetActive(false);
        outlineLeft.SetActive(true);
        choice = 0;
        decideButton.interactable =true;
    }

    public void OnClickRight()
    {
        outlineRight.SetActive(true);
        outlineLeft.SetActive(false);
        choice = 1;
        decideButton.interactable = true;
    }

    public void OnClickDecide()
    {
        // With choice -1 no stat changes, but the panel still pops.
        if(choice==0)
        {
            GameFacade.Instance.player.PlusAttack(1);
        }
        else if(choice==1)
        {
            GameFacade.Instance.player.PlusMaxHP(10);
        }
        uiManager.PopPanel();
        choice = -1;

    }
}
