/*
 * Title screen. Start picks Chinese or English button sprites from the system language, and Show
 * reveals the load button only when save data exists. Load resumes through GameFacade and opens
 * the game panel. Starting a new game while a save exists first opens the bg confirmation, and OK
 * continues to the selection panel. Exit closes the confirmation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartPanel : BasePanel
{
    public Image start;
    public Image load;

    public Sprite startEn;
    public Sprite startCn;
    public Sprite loadEn;
    public Sprite loadCn;

    public GameObject bg;
    private void Start()
    {
        // Both plain Chinese and Simplified Chinese get the Chinese sprites; every other language
        // gets English.
        if (Application.systemLanguage==SystemLanguage.Chinese||Application.systemLanguage==SystemLanguage.ChineseSimplified)
        {
            start.sprite = startCn;
            load.sprite = loadCn;
        }
        else
        {
            start.sprite = startEn;
            load.sprite = loadEn;
        }
    }

    public override void Show()
    {
        // Hides a confirmation that was left open before the panel reappears.
        bg.SetActive(false);
        base.Show();
        if (SaveController.Instance.HasData)
        {
            load.gameObject.SetActive(true);
        }
        else
        {
            load.gameObject.SetActive(false);
        }
    }

    public void OnClickLoad()
    {
        GameFacade.Instance.PlaySound("按键");
        GameFacade.Instance.LoadAndEnterStage();
        uiManager.ShowPanel(UIPanelName.GamePanel);
    }

    public void OnClickStart()
    {
        // With a save present, a new game needs confirmation first; OnClickOK then performs the
        // same transition.
        if (SaveController.Instance.HasData)
        {
            bg.SetActive(true);
            return;
        }
        
        uiManager.ShowBlackMask();
        uiManager.ShowPanel(UIPanelName.SelectPanel);
        GameFacade.Instance.PlaySound("按键");
    }

    public void OnClickOK()
    {
        uiManager.ShowBlackMask();
        uiManager.ShowPanel(UIPanelName.SelectPanel);
        GameFacade.Instance.PlaySound("按键");
        bg.SetActive(false);
    }

    public void OnClickExit()
    {
        bg.SetActive(false);
        GameFacade.Instance.PlaySound("按键");
    }
}
