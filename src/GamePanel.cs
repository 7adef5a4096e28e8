/*
 * Main in-game HUD: player stats, floor and gold counters, skill buttons, the meat indicators, and
 * a head portrait that briefly changes face. Awake looks up the stat texts by hierarchy path.
 * Start fills the gold and floor text and subscribes to their change events. InitPlayerShow must
 * run before the stat, face or skill methods, because they all read the stored player. Skill
 * button 1 is gated by the player's meat count and, for the player with ID 1002, by the Dog
 * isEndure flag; skill button 2 is disabled on use until CDSkill2 re-enables it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GamePanel : BasePanel
{
    Text ATKText, ArmorText, HPText, CirtText, DodgeText;
    public GameObject[] powerGoArray;
    public SkillPanel skillPanel;
    public Transform playerPoint;
    public Text floorNumText, GoldNumText;
    public Image skill1, skill2, HeadImage;
    public Button skillButton1, skillButton2;
    Player player;
    public Transform buffGrid;
    public Transform GoldTrans;
    Coroutine faceCoroutine;
    public Transform SystemButton, ShopButton;
    protected override void Awake()
    {
        base.Awake();
        // These paths must match the prefab hierarchy exactly, or Find returns null and
        // GetComponent throws.
        ATKText = transform.Find("bottom/ATK/ATKText").GetComponent<Text>();
        ArmorText = transform.Find("bottom/Armor/ArmorText").GetComponent<Text>();
        HPText = transform.Find("bottom/HP/HPText").GetComponent<Text>();
        CirtText = transform.Find("bottom/Cirt/Cirtext").GetComponent<Text>();
      DodgeText= transform.Find("bottom/Dodge/DodgeText").GetComponent<Text>();
    }
    private void Start()
    {
        GoldNumText.text = GoldController.Instance.Gold + "";
        GoldController.Instance.OnChangeGold += ChangeGold;
        GameFacade.Instance.BindFloorChange(OnFloorChange);
        floorNumText.text = GameFacade.Instance.StageManager.Floor + "";
    }

    /// <summary>
    /// The particle plays only while the HUD is active and only when the new amount is above the
    /// currently displayed number, so spending gold updates the text silently.
    /// </summary>
    private void ChangeGold(int num)
    {
        if (gameObject.activeSelf && int.Parse(GoldNumText.text) < num)
        {
          GameFacade.Instance.GetAnim(AnimType.GoldParticle,GoldTrans.position- Vector3.forward);
        }
        GoldNumText.text = num + "";
    }

    public void OnFloorChange(int num)
    {
        floorNumText.text = num + "";
    }
    public void InitPlayerShow(Player play)
    {
        player = play;
        HeadImage.sprite = play.faceNormal;
        ShowPlayerAttr();
        InitSkill(player.skills);
    }

    private void InitSkill(PlayerSkillItem[] skills)
    {
        skill1.sprite = skills[0].sprite;
        skill2.sprite = skills[1].sprite;
        skillPanel.InitSkill(skills);
    }

    /// <summary>
    /// Negative Crit, Dodge or HP values are shown as 0; ATK and Armor are shown as they are.
    /// </summary>
    public void ShowPlayerAttr()
    {
        ATKText.text=player.ATK+"";
        ArmorText.text = player.Armor + "";
        if (player.Crit<0)
        {
            CirtText.text = 0 + "";
        }
        else
        {
            CirtText.text = player.Crit + "";
        }
        if (player.Dodge<0)
        {
            DodgeText.text = 0 + "";
        }
        else
        {
            DodgeText.text = player.Dodge + "";
        }
        if (player.HP < 0)
        {
            HPText.text = 0 + "";
        }
        else
        {
            HPText.text = player.HP+"";
        }
    }

    /// <summary>
    /// Calling again while a face is showing stops the earlier coroutine first, so the newest face
    /// gets its full 0.2 seconds before the portrait reverts to faceNormal.
    /// </summary>
    public void ShowFace(Sprite sprite)
    {
        if (!gameObject.activeSelf)
            return;
        if (faceCoroutine != null)
        {
            StopCoroutine(faceCoroutine);
            faceCoroutine = null;
        }
        faceCoroutine = StartCoroutine(FaceAnim(sprite));
    }

    IEnumerator FaceAnim(Sprite sprite)
    {
        HeadImage.sprite = sprite;
        yield return new WaitForSeconds(0.2f);
        HeadImage.sprite = player.faceNormal;

    }

    public void OnClickKnapsackButton()
    {
        GameFacade.Instance.PlaySound("打开装备栏");
        uiManager.ShopKnapsack();
    }
    /// <summary>
    /// Expects at least five entries in powerGoArray. The first num of them are shown; for example,
    /// num 3 lights indices 0 to 2. Skill 1 availability is then recomputed from the new meat
    /// count.
    /// </summary>
    public void ShowMeatNum(int num)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < num)
            {
                powerGoArray[i].SetActive(true);
            }
            else
            {
                powerGoArray[i].SetActive(false);
            }
        }
        CDSkill1();
    }

    public void OnClickSkillPanel()
    {
        GameFacade.Instance.PlaySound("按键");
        skillPanel.Show();
    }
    /// <summary>
    /// For player 1002, the button state is re-evaluated right after use, since using the skill can
    /// change the Dog isEndure flag.
    /// </summary>
    public void OnClickSkill1()
    {
        if (GameFacade.Instance.player.MeatCount>0)
        {
            PlayerSkillItem item = skillPanel.skillItemUIArray[0].item;
            item.Use();
            if (player.ID==1002)
            {
                CDSkill1();
            }
        }
    }
    public void OnClickSkill2()
    {
        PlayerSkillItem item = skillPanel.skillItemUIArray[1].item;
        item.Use();
        skillButton2.interactable = false;
    }

    /// <summary>
    /// With no meat, the button is disabled. For player 1002, it is also disabled while isEndure is
    /// true; that player is assumed to be a Dog, or the cast yields null.
    /// </summary>
    public void CDSkill1()
    {
        if (player.MeatCount > 0)
        {
            if (player.ID == 1002)
            {
                Dog dog = player as Dog;
                if (dog.isEndure==false)
                {
                    skillButton1.interactable = true;
                }
                else
                {
                    skillButton1.interactable = false;
                }
            }
            else
            {
                skillButton1.interactable = true;
            }
        }
        else
        {
            skillButton1.interactable = false;
        }
    }
    public void CDSkill2()
    {
        skillButton2.interactable = true;
    }

    /// <summary>
    /// The scale is reset before tweening, so rapid clicks do not compound; two Yoyo loops grow to
    /// 1.1 and return to 1.
    /// </summary>
    public void OnClickShopButton()
    {
        ShopButton.localScale = Vector3.one;
        ShopButton.DOScale(1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
        GameFacade.Instance.PlaySound("按键");       
        uiManager.ShowPanel(UIPanelName.ShopPanel);
    }
    public void OnClickSystemButton()
    {
        SystemButton.localScale = Vector3.one;
        SystemButton.DOScale(1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
        GameFacade.Instance.PlaySound("按键");     
        uiManager.ShowSystem();
    }

    /// <summary>
    /// Index 2 shakes HP and also spawns a blood effect just left of it; 3 shakes Armor; 5 shakes
    /// Dodge.
    /// </summary>
    public void ShockAttrText(int index)
    {
        Text text=null;
        switch (index)
        {
            case 2:
                text = HPText;
                GameFacade.Instance.GetAnim(AnimType.Blood, HPText.transform.position-Vector3.right*0.35f);
                break;
            case 3:
                text = ArmorText;
                break;
            case 5:
                text = DodgeText;
                break;
            default:
                break;
        }
        text.transform.DOScale(1.2f, 0.09f).SetLoops(2, LoopType.Yoyo);
    }
}
