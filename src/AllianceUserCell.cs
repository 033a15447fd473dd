/*
 * Alliance chat row that finds the scene's rChat once in Awake. SetData then fills the text labels
 * and takes league badge sprites from that rChat, so SetData must run after Awake. isMine must be
 * set before SetData because it selects the shown name, its color and whether the button works.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllianceUserCell : MessageCell
{
    public Image vipBadge;
    public Text leagueDivision;
    public Image leagueBadge;
    public Text username;
    public Text timestamp;
    public Text rank;
    public Button button;

    public bool isMine;

    private rChat chatRef { get; set; }

    public override ChatMessageType messageType { get { return ChatMessageType.Alliance; } }

    public void SetData(string message, string username, int vipTier, int leagueNumber, int leagueDivision, string timestamp, string rank)
    {
        this.message.text = message;
        this.username.text = isMine ? "You" : username;
        this.username.color = isMine ? kChat.IS_MINE_USERNAME_COLOR : kChat.USERNAME_COLOR;

        // A negative leagueNumber skips this block and leaves the badge sprite and division text
        // as they were; otherwise leagueDivision indexes ROMAN_NUMERALS directly.
        if(leagueNumber >= 0)
        {
            this.leagueBadge.sprite = chatRef.leagueBadges[leagueNumber];
            this.leagueDivision.text = kChat.ROMAN_NUMERALS[leagueDivision];
        }

        this.timestamp.text = timestamp;
        this.rank.text = rank;

        // The local player's own messages get a disabled button, so clicking them opens nothing.
        this.button.enabled = !isMine;
    }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        chatRef = Object.FindObjectOfType<rChat>();
    }
}
