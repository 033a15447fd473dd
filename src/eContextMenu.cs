/*
 * Button handlers for the chat user context menu. Each action calls the matching cChat method and
 * then hides contextMenu; gift and supply actions are also logged to analytics. Update deactivates
 * this object on any left mouse release unless OnPointerUp has flagged that release as inside the
 * menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class eContextMenu : MonoBehaviour
{
    public ChatContextMenu contextMenu;

    /// <summary>
    /// Static and created once, so listeners persist across instances; it fires before cChat
    /// handles the gift.
    /// </summary>
    public static UnityEvent onSendGiftButtonClicked = new UnityEvent();

	public void OnButtonDown(BaseEventData eventData)
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
	}

    public void OnScoutButtonClicked()
    {
        Singleton<cChat>.Instance.OnScoutButtonClicked();
        contextMenu.gameObject.SetActive(false);
    }

    public void OnMessageButtonClicked()
    {
        Singleton<cChat>.Instance.OnMessageButtonClicked();
        contextMenu.gameObject.SetActive(false);
    }

    public void OnSendGiftButtonClicked()
    {
        Singleton<cAnalytics>.Instance.LogEvent("alliances:gift:send");
        onSendGiftButtonClicked.Invoke();
        Singleton<cChat>.Instance.OnSendGiftButtonClicked();
        contextMenu.gameObject.SetActive(false);
    }

    public void OnSupplyButtonClicked()
    {
        Singleton<cAnalytics>.Instance.LogEvent("alliances:supply:send");
        Singleton<cChat>.Instance.OnSupplyButtonClicked();
        contextMenu.gameObject.SetActive(false);
    }    

    public void OnIgnoreButtonClicked()
    {
        Singleton<cChat>.Instance.OnIgnoreButtonClicked();
        contextMenu.gameObject.SetActive(false);
    }

    public void OnReportButtonClicked()
    {
        Singleton<cChat>.Instance.OnReportButtonClicked();
        contextMenu.gameObject.SetActive(false);
    }

    bool _pointerIsInside = false;
    /// <summary>
    /// Set by pointer-up events on the menu; Update clears it after each mouse-up check, so one
    /// release inside keeps the menu open only once.
    /// </summary>
    public void OnPointerUp(BaseEventData eventData)
    {
        _pointerIsInside = true;
    }

    void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            if (!_pointerIsInside)
            {
                gameObject.SetActive(false);
            }
            
            _pointerIsInside = false;
        }
    }
}
