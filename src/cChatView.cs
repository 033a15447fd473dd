using System.Collections;
using System.Collections.Generic;
using SNS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the chat panel UI: tabs, ban countdown, context menu and the unread alliance counter.
/// </summary>
public class cChatView : Singleton<cChatView>
{
    private bool ischatBanned;
    private int banTime;
    private string _userToIgnore;

    public rChat chatRef { get; set; }
    private ChatType activeChat;

    private rContextMenu contextMenuRef;

    public cChatView()
    {

    }

    /// <summary>
    /// Init must run before any other member, since every method dereferences chatRef and
    /// contextMenuRef.
    /// </summary>
    public void Init()
    {
        chatRef = Object.FindObjectOfType<rChat>();
        contextMenuRef = chatRef.contextMenu.GetComponent<rContextMenu>();

        SetInputMessageCharacterLimit();
        activeChat = ChatType.Global;
        LocalizeLabels();
        // Forced hide clears the badge without saving the last message time.
        HideAllianceChatNotification(true);
    }

    private void OnEnable()
    {
        Singleton<cChat>.Instance.OnChatBanEvent.AddListener(OnChatBan);
        Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.AddListener(OnAllianceLeftDisbandedKicked);
        Singleton<cInbox>.Instance.OnPlayerKicked.AddListener(OnAllianceLeftDisbandedKicked);
        Singleton<cJoinAlliance>.Instance.OnAllianceJoined.AddListener(OnAllianceJoinedOrCreated);
        Singleton<cCreateAllianceUpdated>.Instance.OnCreateAlliance.AddListener(OnAllianceJoinedOrCreated);
        Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.AddListener(OnAllianceLeftDisbandedKicked);
    }

    private void OnDisable()
    {
        Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.RemoveListener(OnAllianceLeftDisbandedKicked);
        Singleton<cInbox>.Instance.OnPlayerKicked.RemoveListener(OnAllianceLeftDisbandedKicked);
        Singleton<cJoinAlliance>.Instance.OnAllianceJoined.RemoveListener(OnAllianceJoinedOrCreated);
        Singleton<cCreateAllianceUpdated>.Instance.OnCreateAlliance.RemoveListener(OnAllianceJoinedOrCreated);
        Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.RemoveListener(OnAllianceLeftDisbandedKicked);
    }

    public void OpenChatPanel()
    {
        chatRef.sliderButtonArrow.sprite = chatRef.closeSliderArrow;
        chatRef.chatText.gameObject.SetActive(false);
        // The animator's "Open" integer is 2 for open, 1 for closed and 0 for hidden.
        chatRef.chatPanelAnimator.SetInteger("Open", 2);

        HideAllianceChatNotification();
    }

    public void SetAllianceButtonState()
    {
        if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId == null)
        {
            chatRef.AllianceButton.SetActive(false);
        }
        else
        {
            chatRef.AllianceButton.SetActive(true);
        }
    }

    public void CloseChatPanel()
    {
        chatRef.sliderButtonArrow.sprite = chatRef.openSliderArrow;
        chatRef.chatText.gameObject.SetActive(true);
        chatRef.chatPanelAnimator.SetInteger("Open", 1);
    }

    public void HideChatPanel()
    {
        chatRef.sliderButtonArrow.sprite = chatRef.closeSliderArrow;
        chatRef.chatText.gameObject.SetActive(false);
        chatRef.chatPanelAnimator.SetInteger("Open", 0);
    }

    public void SetInputMessageCharacterLimit()
    {
        chatRef.messageInputField.characterLimit = ChatUtils.inputMessageCharacterLimit;
    }

    public void ChatTabClicked(ChatType type)
    {
        if (activeChat == type)
        {
            return;
        }

        activeChat = type;
        SwitchTab();
    }

    private void SwitchTab()
    {
        if (activeChat == ChatType.Alliance)
        {
            chatRef.allianceTab.sprite = chatRef.activeTabSprite;
            chatRef.globalTab.sprite = chatRef.inActiveTabSprite;

            chatRef.allianceText.color = new Color(0.1764706f, 0.15294118f, 0.078431375f, 1f);
            chatRef.globalText.color = new Color(0.9490196f, 0.7372549f, 0.29803923f, 1f);

            // Ignore and report are hidden on the alliance tab, while supply shows only there.
            contextMenuRef.ignoreButton.SetActive(false);
            contextMenuRef.reportButton.SetActive(false);
            contextMenuRef.supplyButton.SetActive(true);

            chatRef.allianceNotJoined.SetActive(false);

            // Enabled first, then disabled again below when the player has no alliance, so the
            // last call wins.
            SetInputFieldInteractable(true);

            if (string.IsNullOrEmpty(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId))
            {
                SetInputFieldInteractable(false);
                chatRef.allianceNotJoined.SetActive(true);
            }

            HideAllianceChatNotification();
        }
        else if (activeChat == ChatType.Global)
        {
            chatRef.allianceTab.sprite = chatRef.inActiveTabSprite;
            chatRef.globalTab.sprite = chatRef.activeTabSprite;

            chatRef.allianceText.color = new Color(0.9490196f, 0.7372549f, 0.29803923f, 1f);
            chatRef.globalText.color = new Color(0.1764706f, 0.15294118f, 0.078431375f, 1f);


            contextMenuRef.ignoreButton.SetActive(true);
            contextMenuRef.reportButton.SetActive(true);
            contextMenuRef.supplyButton.SetActive(false);

            chatRef.allianceNotJoined.SetActive(false);

            SetInputFieldInteractable(true);

            // The ban only blocks input on the global tab; switching to alliance re-enables input.
            if (ischatBanned)
            {
                chatRef.banTimerCell.Show(ChatUtils.FormatTime(banTime));                
                SetInputFieldInteractable(false);
            }
        }
    }

    private void OnAllianceLeftDisbandedKicked()
    {
        // Only the alliance tab is locked; the global tab keeps its input.
        if (activeChat == ChatType.Alliance)
        {
            SetInputFieldInteractable(false);
            chatRef.allianceNotJoined.SetActive(true);
        }
    }

    private void OnAllianceJoinedOrCreated()
    {
        SetInputFieldInteractable(true);
        chatRef.allianceNotJoined.SetActive(false);
    }

    public void OpenContextMenu(string username, int level)
    {
        // The context menu is refused while a confirmation dialog is showing, so that two dialogs
        // never overlap.
        if (chatRef.actionCellController.IsOpen || chatRef.basicInfoCellController.IsOpen)
        {
            return;
        }

        var contextMenu = chatRef.contextMenu;

        contextMenu.gameObject.SetActive(true);
        contextMenu.SetData(username, level);
    }

    public void CloseContextMenu()
    {
        var contextMenu = chatRef.contextMenu;

        contextMenu.gameObject.SetActive(false);
    }

    public void OnScoutButtonClicked(string username)
    {
        Singleton<cIso>.Instance.GetUserInventory(username);
    }

    public void OnMessageButtonClicked(string username)
    {
        Singleton<cInbox>.Instance.NewMessage(username);
    }

    public void OnSupplyButtonClicked(string userName)
    {
        Singleton<cMyAllianceUpdated>.Instance.SendSupply(userName);
    }

    public void OnSendGiftButtonClicked(string username)
    {
        Singleton<cGifts>.Instance.SendGift(username);
    }

    public void OnIgnoreButtonClicked(string username)
    {
        // The name is kept until confirmation, because the confirm callback takes no arguments.
        _userToIgnore = username;

        string message = GenericHelper.FormatIgnoreConfirmationString(username);
        StartCoroutine(chatRef.basicInfoCellController.Show(
            message,
            1,
            null,
            null,
            IgnoreUserConfirmed
        ));
    }

    public void OnReportButtonClicked(string username)
    {
        string message = GenericHelper.FormatReportConfirmationString(username);

        chatRef.actionCellController.Show(
            message,
            "KEY_NO",
            "KEY_YES",
            ReportUserConfirmed
        );

    }

    public void OnReportUserSuccess(Dictionary<string,object> jsonData)
    {
        string message = null;
                
        // Checked in this order, so a limit error wins over the other keys; if none match, message
        // stays null.
        if(jsonData.ContainsKey("i3343"))
        {
            message = "Your daily reporting limit has been exceeded";
        }else if(jsonData.ContainsKey("i3342"))
        {
            message = "You have already rerpoted this user";
        }else if(jsonData.ContainsKey("i8"))
        {
            message = "User Reported";
        }

        StartCoroutine(chatRef.basicInfoCellController.Show(
            message,
            1,
            null,
            null,
            null
        ));
    }

    private void ReportUserConfirmed()
    {
        Singleton<cChat>.Instance.ReportUserConfirmed();
    }

    public void IgnoreUserConfirmed()
    {
        Singleton<cData>.Instance.GameData.AddPlayerToIgnoredPlayersList(_userToIgnore);

        StartCoroutine(chatRef.basicInfoCellController.Show(
            Singleton<cLocale>.Instance.GetString("KEY_USER_IGNORED"),
            1,
            null,
            null,
            null
        ));
    }

    private void LocalizeLabels()
    {
        chatRef.allianceText.text = Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE");
        chatRef.globalText.text = Singleton<cLocale>.Instance.GetString("KEY_GLOBAL");
        chatRef.allianceNotJoinedText1.text = Singleton<cLocale>.Instance.GetString("KEY_JOIN_AN_ALLIANCE");
        chatRef.allianceNotJoinedText2.text = Singleton<cLocale>.Instance.GetString("KEY_NOT_IN_ANY_ALLIANCE2");
        contextMenuRef.scoutText.text = Singleton<cLocale>.Instance.GetString("KEY_SCOUT");
        contextMenuRef.messageText.text = Singleton<cLocale>.Instance.GetString("KEY_MESSAGE");
        contextMenuRef.sendGiftText.text = Singleton<cLocale>.Instance.GetString("KEY_SEND_GIFT");
        contextMenuRef.ignoreText.text = Singleton<cLocale>.Instance.GetString("KEY_IGNORE");
        contextMenuRef.reportText.text = Singleton<cLocale>.Instance.GetString("KEY_REPORT");
        contextMenuRef.supplyText.text = Singleton<cLocale>.Instance.GetString("KEY_SUPPLY");
    }

    /// <summary>
    /// Every state change also clears any half-typed text.
    /// </summary>
    private void SetInputFieldInteractable(bool isInteractable)
    {
        chatRef.messageInputField.text = string.Empty;
        chatRef.messageInputField.interactable = isInteractable;
    }

    private void OnChatBan(int seconds)
    {
        // A positive value starts a ban countdown; zero or less lifts the ban.
        if (seconds > 0)
        {
            ischatBanned = true;
            StartCoroutine(ChatBanTimer(seconds));
            // banTime has already been set by the coroutine's first synchronous step, so the cell
            // shows the new duration.
            chatRef.banTimerCell.Show(ChatUtils.FormatTime(banTime));
            SetInputFieldInteractable(false);
        }
        else
        {
            ischatBanned = false;
            chatRef.banTimerCell.Hide();
            SetInputFieldInteractable(true);
        }
    }

    private IEnumerator ChatBanTimer(int seconds)
    {
        banTime = seconds;

        // Each tick shows the value before it is decremented; for 3 seconds the cell shows 3, 2, 1
        // and then the ban ends with 0.
        while(banTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            chatRef.banTimerCell.Edit(ChatUtils.FormatTime(banTime--));
        }

        OnChatBan(banTime);
    }

    public void SetAllianceChatCounter(int messageCount)
    {
        // If at least one message is unread and the chat panel is not open
        if (messageCount > 0 && Singleton<cChat>.Instance.chatPanelState != ChatPanelState.Open)
        {
            // The badge is clamped to two digits, so 150 unread shows as 99.
            if (messageCount > 99)
            {
                messageCount = 99;
            }

            chatRef.chatTextNotification.text = messageCount.ToString();
            chatRef.chatNotification.SetActive(true);
        }
        else
        {
            chatRef.chatNotification.SetActive(false);
        }
    }

    public void HideAllianceChatNotification(bool isHideForcefully = false)
    {
        if (chatRef.chatNotification.activeSelf)
        {
            // Unless forced, the badge clears only while the alliance tab is active, and then the
            // read point is saved.
            if (activeChat == ChatType.Alliance || isHideForcefully)
            {
                if (!isHideForcefully)
                {
                    Singleton<cChat>.Instance.SaveLastMessageTime();
                }

                chatRef.chatNotification.SetActive(false);
            }
        }
    }
}
