/*
 * Skill list popup. InitSkill binds each PlayerSkillItem to a slot. A slot click goes through
 * SecletSkill, which moves the outline, shows the description, and shows the upgrade button only
 * for non-active skills. An upgrade costs GetUpgradeGold, raises the level up to 3, calls
 * OnUpGrade and refreshes both the slot and the description. CurItem stays null until the first
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPanel : MonoBehaviour
{
    public Text desText;
    public Text goldText;

    private PlayerSkillItemUI CurItem;
    public PlayerSkillItemUI[] skillItemUIArray;

    public Button UpgradeButton;
    public void OnClickExit()
    {
        UpgradeButton.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        UpgradeButton.gameObject.SetActive(false);
    }

    public void SecletSkill(PlayerSkillItemUI item)
    {
        // The previous slot loses its outline before the new one gets it, so only one outline is
        // visible.
        if(CurItem!=null)
        {
            CurItem.HideOutLine();
        }
        CurItem = item;
        ShowDes();
        // Active skills cannot be upgraded, so the button is hidden for them.
        if(item.item.Active)
        {
            UpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            UpgradeButton.gameObject.SetActive(true);
        }
        item.ShowOutLine();

    }

    private void ShowDes()
    {
        desText.text = CurItem.item.GetDes;
        // For active skills the cost label and button state are left as they were.
        if(CurItem.item.Active)
        {
            return;
        }

        if (CurItem.item.Level == 3)
        {
            UpgradeButton.interactable = false;
            goldText.text = "MAX";
        }
        else
        {
            UpgradeButton.interactable = true;
            goldText.text = CurItem.item.GetUpgradeGold.ToString();
        }
    }

    public void OnClickUpgrade()
    {
        GameFacade.Instance.PlaySound("升级");
        // The sound plays first, and the level-3 check also stops direct calls even though ShowDes
        // already disables the button at the cap.
        if (CurItem.item.Level==3)
        {
            return;
        }
        

        if(GoldController.Instance.UseCoin(CurItem.item.GetUpgradeGold))
        {
            // The level is raised only after the gold is taken; if the payment fails nothing
            // changes.
            CurItem.item.Level += 1;
            CurItem.item.OnUpGrade();
            CurItem.UpdateShow();
            ShowDes();
        }
        else
        {
            Debug.Log("没钱");
        }
    }

    /// <summary>
    /// items needs at least skillItemUIArray.Length entries; any extra items are ignored.
    /// </summary>
    public void InitSkill(PlayerSkillItem[] items) 
    {
        for (int i = 0; i < skillItemUIArray.Length; i++)
        {
            skillItemUIArray[i].Init(items[i]);
        }
    }
}
