/*
 * Two-option difficulty picker: left selects Normal and right selects Difficulty. Decide writes
 * the choice into SelectPanel.stageName and calls its EnterStage. Decide is disabled on every Show
 * until a side is clicked. Afterwards the outlines and choice are reset, so the next opening
 * starts with nothing selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectDifficulty : MonoBehaviour
{
    public SelectPanel panel;
    public GameObject outlineLeft;
    public GameObject outlineRight;
    public Button decideButton;
    private int choice = -1;

   

    public void Show()
    {
        gameObject.SetActive(true);
        decideButton.interactable = false;
    }

    public void OnClickLeft()
    {
        outlineRight.SetActive(false);
        outlineLeft.SetActive(true);
        choice = 0;
        decideButton.interactable = true;
        GameFacade.Instance.PlaySound("按键");
    }

    public void OnClickRight()
    {
        outlineRight.SetActive(true);
        outlineLeft.SetActive(false);
        choice = 1;
        decideButton.interactable = true;
        GameFacade.Instance.PlaySound("按键");
    }

    public void OnClickDecide()
    {
        GameFacade.Instance.PlaySound("按键");
        // With choice -1 neither branch runs, and the panel keeps whatever stageName it already
        // held.
        if (choice == 0)
        {
            panel.stageName = StageName.Normal;
        }
        else if (choice == 1)
        {
            panel.stageName = StageName.Difficulty;
        }
        choice = -1;
        panel.EnterStage();
        gameObject.SetActive(false);
        outlineLeft.SetActive(false);
        outlineRight.SetActive(false);
    }

    public void OnClickExit()
    {
        gameObject.SetActive(false);
    }


}
