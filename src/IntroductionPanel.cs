/*
 * Typewriter intro followed by a short sequence of tutorial pages. Update reveals the localized
 * text for key a few characters at a time, and holding the mouse button speeds it up; the button
 * unlocks once the whole text is shown. The click handlers then step through the des, f, s and th
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IntroductionPanel : BasePanel
{
    private int speed = 1;
    public Button button;
    public Text text;
    float timer;
    string words;
    public int charsPerSecond;
    public string key;
    public GameObject des, f, s, th;


    void Start()
    {
        words = LocalizationManager.Instance.GetValue(key);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            speed = 5;
        }
        if (Input.GetMouseButtonUp(0))
        {
            speed = 1;
        }

        if (!string.IsNullOrEmpty(words))
        {
            // The visible length is charsPerSecond × timer, capped at the full length; for
            // example, 20 chars per second at timer 0.5 shows 10 characters.
            text.text = words.Substring(0, Mathf.Min(words.Length, (int)(charsPerSecond * timer)));
            timer += Time.deltaTime * speed;
            if (text.text == words)
            {
                button.interactable = true;
                // Clearing words stops further typing updates, so the button is enabled only once.
                words = null;
            }
        }
    }
    public void OnClickButton()
    {
        GameFacade.Instance.ShowBlackMask();
        uiManager.ShowPanel(UIPanelName.GamePanel);
        uiManager.ShowPanel(UIPanelName.IntroductionPanel);
        des.SetActive(false);
        f.SetActive(true);
    }
        

    public void OnClickOne()
    {
        GameFacade.Instance.PlaySound("按键");
        f.SetActive(false);
        s.SetActive(true);
    }
    public void OnClickThree()
    {
        GameFacade.Instance.PlaySound("按键");
        uiManager.ShowPanel(UIPanelName.GamePanel);
    }
    public void OnClickTwo()
    {
        GameFacade.Instance.PlaySound("按键");
        s.SetActive(false);
        th.SetActive(true);
    }
}
