/*
 * Shows an event dialog for one TriggerItem with two choices, each bound by name to one of this
 * panel's reward methods. Show fills the texts and wires both buttons to call the item's
 * LeftRewardMethod or RightRewardMethod through ReflectionHelper. It also greys out any choice
 * whose cost the player can't pay. Most reward methods change player, gold or meat state and then
 * call ShowEndString, which hides both choices, shows the matching end text and re-enables the
 * exit button. GoNext instead moves on to the item named by NextID and reuses this same panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerUIPanel : BasePanel
{
    /// <summary>
    /// This is the item being shown. ShowEndString and GoNext read its end strings and NextID, so
    /// Show(TriggerItem) must set it before any choice button is clicked.
    /// </summary>
    private TriggerItem item;

    public Text dialogText;

    public Text leftText;
    public Text rightText;

    public Button leftButton;
    public Button rightButton;

    public Button ExitButton;

    public override void Show()
    {

    }

    public void Show(TriggerItem item)
    {
        // Exit stays disabled until a choice resolves in ShowEndString, so the player has to pick
        // an option before leaving.
        ExitButton.enabled = false;
        this.item = item;
        dialogText.text = LocalizationManager.Instance.GetValue(item.DesString);
        leftText.text = LocalizationManager.Instance.GetValue(item.leftString);
        rightText.text = LocalizationManager.Instance.GetValue(item.rightString) ;

        // The panel is reused, so the old listeners are cleared first. Without this, a second Show
        // would keep the earlier item's handlers, and one click would run several rewards. The
        // bool argument tells ShowEndString which end text to show: true for left, false for
        // right.
        leftButton.onClick.RemoveAllListeners();
        leftButton.onClick.AddListener(delegate { ReflectionHelper.CallMethodByName(this,item.LeftRewardMethod, new object[] { true }); });

        rightButton.onClick.RemoveAllListeners();
        rightButton.onClick.AddListener(delegate { ReflectionHelper.CallMethodByName(this, item.RightRewardMethod, new object[] { false }); });

        leftButton.gameObject.SetActive(true);
        rightButton.gameObject.SetActive(true);

        // Both buttons are first reset to interactable. The switches below then disable a button
        // only when the cost of its method can't be met.
        rightButton.interactable = true ;
        leftButton.interactable = true ;

        // These costs match the checks inside the reward methods: GetKindness needs more than 0
        // meat, GetStrong needs 20 gold and AddLife needs 10 gold. For example, with 15 gold
        // GetStrong is blocked while AddLife stays usable. Any other method name leaves its button
        // enabled.
        switch(item.RightRewardMethod)
        {
            case "GetKindness":
                if (GameFacade.Instance.player.MeatCount <= 0)
                {
                    rightButton.interactable = false;
                }
                break;
            case "GetStrong":
                if (GoldController.Instance.Gold < 20)
                {
                    rightButton.interactable = false;
                }
                    break;
            case "AddLife":
                if (GoldController.Instance.Gold < 10)
                {
                    rightButton.interactable = false;
                }
                break;
        }

        switch (item.LeftRewardMethod)
        {
            case "GetKindness":
                if (GameFacade.Instance.player.MeatCount <= 0)
                {
                    leftButton.interactable = false;
                }
                break;
            case "GetStrong":
                if (GoldController.Instance.Gold < 20)
                {
                    leftButton.interactable = false;
                }
                break;
            case "AddLife":
                if (GoldController.Instance.Gold < 10)
                {
                    leftButton.interactable = false;
                }
                break;
        }

        gameObject.SetActive(true);
        // Moves the panel to the end of its parent's children so it is drawn over its sibling UI.
        transform.SetAsLastSibling();
    }

    public void GetAggressive(bool isLeft)
    {
        GameFacade.Instance.player.PutBuff(new Aggressive(GameFacade.Instance.player));
        ShowEndString(isLeft);
    }

    public void Fight(bool isLeft)
    {
        GameFacade.Instance.CreaterTriggerEnemy();
        ShowEndString(isLeft);
    }

    public void LoseArm(bool isLeft)
    {
        GameFacade.Instance.BreakRandomEquip();
        ShowEndString(isLeft);
    }

    public void Nothing(bool isLeft)
    {
        ShowEndString(isLeft);
    }

    public void GetWarrior(bool isLeft)
    {

    }


    public void GetCurse(bool isLeft)
    {
        Player p = GameFacade.Instance.player;
        p.PutBuff(new Curse(p));
        ShowEndString(isLeft);
    }

    public void Cure(bool isLeft)
    {
        GameFacade.Instance.player.RecoveryHP(999);
        GameFacade.Instance.player.CleanBuff(false);
        ShowEndString(isLeft);
    }

    public void PosDodgeUp(bool isLeft)
    {
        GameFacade.Instance.player.PlusDodge(5);
        ShowEndString(isLeft);
    }

    public void GetKindness(bool isLeft)
    {
        Player p = GameFacade.Instance.player;
        // Meat is eaten and Kindness granted only when some meat is held. With none, only the end
        // text is shown, though Show normally disables this button in that case.
        if (p.MeatCount > 0)
        {
            GameFacade.Instance.EatMeat();
            p.PutBuff(new Kindness(p));
        }
            ShowEndString(isLeft);
    }

    public void GetHate(bool isLeft)
    {
        GameFacade.Instance.player.PlusAttack(1);
        GameFacade.Instance.ShowPlayerAttr();
        ShowEndString(isLeft);
    }

    public void GetDebuff(bool isLeft)
    {
        Player p = GameFacade.Instance.player;
        p.PutBuff(new Poison(p));
        ShowEndString(isLeft);
    }

    public void GetBuff(bool isLeft)
    {
        GameFacade.Instance.player.MagicResistNumber += 2;
        ShowEndString(isLeft);
    }

    public void GetStrong(bool isLeft)
    {
        // The result of UseCoin gates the reward. If the payment fails, the event still ends with
        // its end text but grants nothing.
        if(GoldController.Instance.UseCoin(20))
        {
            GameFacade.Instance.player.PlusSourceAttack(1);
            GameFacade.Instance.player.PlusSourceMaxHP(1);
            GameFacade.Instance.ShowPlayerAttr();
        }
        ShowEndString(isLeft);
    }

    public void MoveStone(bool isLeft)
    {
        Player p = GameFacade.Instance.player;
        // Pays with one meat if any is held, otherwise takes 3 magic damage. The 50 armor is
        // granted either way.
        if (p.MeatCount > 0)
        {
            GameFacade.Instance.EatMeat();
        }
        else
        {
            p.TakeMagicDamage(3);
        }
        p.PlusArmor(50);
        ShowEndString(isLeft);
    }

    public void GoNext(bool isLeft)
    {
        // Calls Show again with the next item, which replaces item, rewires both buttons and
        // leaves Exit disabled. ShowEndString is not called, so this item's end text is never
        // shown.
        Show(DataController.GetTriggerItem(item.NextID));
    }

    public void GetMoney5(bool isLeft)
    {
        GoldController.Instance.PlusCoin(5, false);
        ShowEndString(isLeft);
    }

    public void GetMoney20(bool isLeft)
    {
        GoldController.Instance.PlusCoin(20, false);
        ShowEndString(isLeft);
    }

    public void AddLife(bool isLeft)
    {
        if (GoldController.Instance.UseCoin(10))
        {
            GameFacade.Instance.player.PlusMaxHP(1);
        }
        ShowEndString(isLeft);
    }

    public void Full(bool isLeft)
    {
        GameFacade.Instance.GetMeat(1);
        ShowEndString(isLeft);
    }

    public void GetGoods(bool isLeft)
    {
        GameFacade.Instance.GetMeat(2);
        GoldController.Instance.PlusCoin(10, false);
        ShowEndString(isLeft);
    }

    public void LoseFood(bool isLeft)
    {
        GameFacade.Instance.EatMeat();
        ShowEndString(isLeft);
    }

    public void LittleReward(bool isLeft)
    {
        GameFacade.Instance.player.PlusAttack(1);
        GameFacade.Instance.player.PlusCrit(5);
        ShowEndString(isLeft);
    }

    public void BigReward(bool isLeft)
    {
        GameFacade.Instance.player.PlusAttack(2);
        GameFacade.Instance.player.PlusMaxHP(5);
        GameFacade.Instance.player.PlusCrit(5);
        GameFacade.Instance.player.PlusDodge(5);
        ShowEndString(isLeft);
    }


    /// <summary>
    /// This is the final step of each reward method shown except GoNext. Hiding both choices stops
    /// a second click from taking another reward before the panel closes.
    /// </summary>
    void ShowEndString(bool isLeft)
    {
        leftButton.gameObject.SetActive(false);
        rightButton.gameObject.SetActive(false);

        if(isLeft)
        {
            dialogText.text = LocalizationManager.Instance.GetValue(item.leftEndString);
        }
        else
        {
            dialogText.text = LocalizationManager.Instance.GetValue(item.rightEndString);
        }
        ExitButton.enabled = true;
    }

    public void ShowSound()
    {
        // Plays a named sound through GameFacade.
        GameFacade.Instance.PlaySound("按键");
    }
}
