using UnityEngine;

public class BasePanel : MonoBehaviour
{
    protected UIManager uiManager;
    protected CanvasGroup canvasGroup;
    public UIManager UIManager
    {
        set { uiManager = value; }
    }

    protected virtual void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Shows the panel in front of its siblings, taking taps again.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        canvasGroup.blocksRaycasts = true;
    }
}
