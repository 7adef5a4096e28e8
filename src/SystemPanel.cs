/*
 * In-game menu. The slider sets AudioListener.volume and saves it through SaveController.
 * Save-and-quit stores the run, ends the game and returns to the start panel. Quit ends the game
 * and clears the saved data. Both reset gold at the end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SystemPanel : BasePanel
{
    public Slider slider;

    private void Start()
    {
        // The slider starts from the current global volume.
        slider.value = AudioListener.volume;
    }

    public void OnClickBack()
    {
        GameFacade.Instance.PlaySound("按键");
        gameObject.SetActive(false);
    }

    public void OnClickSave()
    {
        uiManager.ShowBlackMask();
        gameObject.SetActive(false);
        GameFacade.Instance.PlaySound("按键");
        // Save runs before EndGame here, while OnClickQuit calls Clear only after EndGame.
        GameFacade.Instance.Save();
        GameFacade.Instance.EndGame();
        uiManager.ShowPanel(UIPanelName.StartPanel);
        GoldController.Instance.ResetGold();
    }

    public void OnClickQuit()
    {
        uiManager.ShowBlackMask();
        gameObject.SetActive(false);
        GameFacade.Instance.PlaySound("按键");
        GameFacade.Instance.EndGame();
        SaveController.Instance.Clear();
        uiManager.ShowPanel(UIPanelName.StartPanel);
        GoldController.Instance.ResetGold();
    }

    public override void Show()
    {
        transform.SetAsLastSibling();
        base.Show();        
    }

    public void OnChangeSlider(float num)
    {
        AudioListener.volume = num;
        SaveController.Instance.SaveSound(num);
    }
    public void OnClickLeaderBoard()
    {
        GameFacade.Instance.PlaySound("按键");
    }
}
