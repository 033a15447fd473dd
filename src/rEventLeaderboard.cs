using UnityEngine;

/// <summary>
/// Inspector bindings for the event leaderboard screen. The arrays are matched by index: event
/// buttons with their images and badges, and prizes with their labels.
/// </summary>
public class rEventLeaderboard : MonoBehaviour
{
	#region Content Variable
	/// <summary>
	/// Title of Paper Heading
	/// </summary>
	public UILabel titleLbl;
	/// <summary>
	/// Description Lable below the title
	/// </summary>
	public UILabel DescriptionLbl;
	/// <summary>
	/// Timer Label
	/// </summary>
	public UILabel timerLbl;
	/// <summary>
	/// Decrise Label
	/// </summary>
	public UILabel timeDesLbl;
	/// <summary>
	/// Event Lable
	/// </summary>
	public UILabel eventLbl;
	/// <summary>
	/// Title image for  Leaderboard button
	/// </summary>
	public UITexture eventTitleImage;
	/// <summary>
	/// All Event Buttons
	/// </summary>
	public GameObject[] eventLst;
	/// <summary>
	/// Event complete badge
	/// </summary>
	public GameObject[] eventQualifiedImages;
	/// <summary>
	/// Qualified tag and label for the event currently selected.
	/// </summary>
	public GameObject eventQualifiedTag;
	public UILabel qualifiedLbl;
	/// <summary>
	/// All swith button images
	/// </summary>
	public UITexture[] eventLstImages;
	/// <summary>
	/// Heading Bannner
	/// </summary>
	public UISprite titleLeftHeaderBg, titleRightHeaderBg;
	public UITexture headingDesignLeftTexture, headingDesignRightTexture;
	/// <summary>
	/// Event Top banner
	/// </summary>
	public UITexture eventBanner;
	#endregion
	
	#region Header Variable
	public UILabel rankLbl;
	public UILabel playernAllianceLbl;
	public UILabel rewardsLbl;
	public UILabel levelLbl;
	public UILabel pointsLbl;
	public UILabel eventPrizesLbl;
	public GameObject playerCell;
	#endregion
	
	#region Scroll Variable
    /// <summary>
    /// One grid, scroll view and panel per event tab, addressed by the same index.
    /// </summary>
    public UIGrid[] eventLeaderboardGridView;
	public rEventLeaderboardCell eventLeaderboardPlayerCell;
	public GameObject[] scrollViewList;
	public UISprite paperBg;
	public UIWidget scrollCollider;
	public UIPanel[] scrollViewPanel;
    /// <summary>
    /// Prize slot arrays line up with the five prize buttons in eEvent.
    /// </summary>
    public UITexture[] eventPrizesImage;
	public UILabel[] eventPrizeAttack;
	public UISprite[] eventPrizeCardBg;
	public UILabel[] eventPrizeDefence;
	public UILabel[] eventPrizeName;
	public UILabel[] eventPrizeCount;
	public GameObject eventPrizePanel;
	public GameObject eventLeaderboaedPanel;
	public UISprite[] scrollbarBackground,scrollbarForeground;
	public UIButton[] eventPrizeButton;
    public GameObject[] eventPrize;
	#endregion
}
