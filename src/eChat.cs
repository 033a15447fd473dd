/*
 * Handles chat panel UI events: it toggles the panel, switches tabs through the static
 * OnChatTabClicked event, sends the input field text through cChat and opens alliance screens.
 * While the input field has focus, a submitCollider is shown. When editing ends, the send waits
 * one frame and is skipped if that collider was clicked, so tapping outside the field does not
 * send.
 */
using System.Collections;
using SNS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class eChat : MonoBehaviour
{
    public rChat chatRef;

    public class SingleEnumEvent : UnityEvent<ChatType> { };
    /// <summary>
    /// Recreated in every Awake, so listeners added before this Awake, or to an earlier instance,
    /// are lost.
    /// </summary>
    public static SingleEnumEvent OnChatTabClicked;

    public RectTransform submitCollider;

    private bool _isColliderClicked = false;
    /// <summary>
    /// Stays true until focus is first seen, so the collider is switched on once per editing
    /// session; the submit coroutine sets it back to true.
    /// </summary>
    private bool _inputFieldJustFocused = true;

    void Awake()
    {
        OnChatTabClicked = new SingleEnumEvent();
    }

    public void OnButtonDown(BaseEventData eventData)
    {
        Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
    }

    public void OnSliderButtonClicked()
    {
        Singleton<cAnalytics>.Instance.LogEvent("hud:chat:tap");

        if (Singleton<cChat>.Instance.chatPanelState == ChatPanelState.Open)
        {
            Singleton<cChat>.Instance.CloseChatPanel();
        }
        else
        {
            Singleton<cChat>.Instance.OpenChatPanel();
        }
    }

    public void OnSendButtonClicked()
    {
        Singleton<cChat>.Instance.SendChatMessage(chatRef.messageInputField.text);
        chatRef.messageInputField.text = string.Empty;
    }

    public void OnAllianceButtonClicked()
    {
        OnChatTabClicked.Invoke(ChatType.Alliance);
    }

    public void OnGlobalButtonClicked()
    {
        OnChatTabClicked.Invoke(ChatType.Global);
    }

    public void OnMessageInputFieldFocused() 
    {
        submitCollider.gameObject.SetActive(true);
    }

    public void OnSubmitMessage(string message)
    {
        StartCoroutine(OnSubmitMessageCoroutine());
    }

    public void OnSubmitColliderClicked(BaseEventData eventData)
    {
        _isColliderClicked = true;
        submitCollider.gameObject.SetActive(false);
    }

    public void AllianceBuildingClicked()
    {
        Singleton<cAllianceManager>.Instance.Open();
    }

    void Update()
    {
        // Focus is polled every frame, and the flag stops the collider being re-activated while
        // focus lasts.
        if(chatRef.messageInputField.isFocused && _inputFieldJustFocused)
        {
            _inputFieldJustFocused = false;
            OnMessageInputFieldFocused();
        }
    }

    IEnumerator OnSubmitMessageCoroutine()
    {
        // Waiting one frame lets a collider click that ended editing set _isColliderClicked before
        // the send decision.
        yield return null;

        if (!_isColliderClicked)
        {
            OnSendButtonClicked();
        }

        _isColliderClicked = false;
        _inputFieldJustFocused = true;
        submitCollider.gameObject.SetActive(false);
    }

    public void AllianceButtonClicked()
    {
        Singleton<cChat>.Instance.OpenAlliance();
    }
}
