/*
 * Shows one player skill as a clickable icon. Init binds the PlayerSkillItem and sets the sprite
 * and level label. A click reports this slot to the owning SkillPanel, and UpdateShow refreshes
 * the label after an upgrade.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerSkillItemUI : MonoBehaviour,IPointerClickHandler
{
    public GameObject outline;
    public Text levelText;

    public PlayerSkillItem item;

    public SkillPanel panel;
    public void OnPointerClick(PointerEventData data)
    {
        panel.SecletSkill(this);
    }

    public void Init(PlayerSkillItem item)
    {
        this.item = item;
        GetComponent<Image>().sprite = item.sprite;
        // Active skills have no level, so their label is hidden here and UpdateShow leaves it
        // alone.
        if(item.Active)
        {
            levelText.gameObject.SetActive(false);
        }
        else
        {
            levelText.text = item.Level.ToString();
        }


    }

    public void UpdateShow()
    {
        if(item.Active)
        {
            return;
        }
        // Level 3 is the same cap SkillPanel checks before upgrading, so the label reads MAX
        // instead of 3.
        if (item.Level == 3)
        {
            levelText.text = "MAX";
        }
        else
        {
            levelText.text = item.Level.ToString();
        }
    }
    public void ShowOutLine()
    {
        outline.SetActive(true);
    }
    public void HideOutLine()
    {
        outline.SetActive(false);
    }
}
