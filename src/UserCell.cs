/*
 * Global user chat row that caches the scene's rChat in Awake. SetData fills the labels and picks
 * sigil and league badge sprites from that rChat's arrays, so it must be called after Awake.
 * isMine must be set beforehand because it selects the shown name, its color and whether the
 * button works.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserCell : MessageCell
{
    public Image vipBadge;
    public Image leagueBadge;
    public Image sigil;
    public Text leagueDivision;
    public Text username;
    public Text allianceName;
    public Text timestamp;
    public Button button;

    public bool isMine;

    public GameObject allianceInfo;

    private rChat chatRef { get; set; }

    public override ChatMessageType messageType { get { return ChatMessageType.User; } }

    void Awake()
    {
        Init();
    }

    public void SetData(string message, string username, string allianceName, int vipTier, int sigilId, int leagueNumber, int leagueDivision, string timestamp)
    {
        this.message.text = message;
        this.username.text = isMine ? "You" : username;
        this.username.color = isMine ? kChat.IS_MINE_USERNAME_COLOR : kChat.USERNAME_COLOR;

        // A null or empty alliance name hides the whole alliance block. Otherwise the block is
        // shown with the name, and sigilId indexes rChat.sigils.
        if(string.IsNullOrEmpty(allianceName))
        {
            allianceInfo.SetActive(false);
        }
        else
        {
            allianceInfo.SetActive(true);
            this.allianceName.text = allianceName;
            sigil.sprite = chatRef.sigils[sigilId];
        }

        // A negative leagueNumber leaves the previously shown badge and division unchanged.
        if(leagueNumber >= 0)
        {
            this.leagueBadge.sprite = chatRef.leagueBadges[leagueNumber];
            this.leagueDivision.text = kChat.ROMAN_NUMERALS[leagueDivision];
        }

        this.timestamp.text = timestamp;

        // Disabled for the player's own messages so they cannot open the context menu.
        this.button.enabled = !isMine;
    }

    void Init()
    {
        chatRef = Object.FindObjectOfType<rChat>();
    }
}
