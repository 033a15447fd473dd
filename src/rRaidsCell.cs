/*
 * Holds inspector-set references for one row of the raid list: labels, sprites, buttons and
 * overlays. playerName is read by the scout button handler, which finds this component two parents
 * above itself.
 */
using UnityEngine;

public class rRaidsCell : MonoBehaviour
{
    public UITexture leaderTexture;
	/// <summary>
	/// A plain string rather than a label; it is the value passed to the scout action.
	/// </summary>
	public string playerName;
    public UILabel playerNameLbl;
    public UILabel armySizeLbl;
    public UILabel levelLbl;
    public UILabel xpLootLbl;
    public UILabel honorPointsGainLbl;
    public UILabel honorPointsLoseLbl;

    public UISprite allianceIcon;
    public UISprite allianceSigilFrame;
    public UILabel allianceNameLbl;

    public GameObject scoutBtn;
    public UILabel scoutBtnLbl;

    public GameObject viewChampBtn;

    public GameObject attackBtn;
    public UILabel attackBtnLbl;

    public GameObject blocker;

    public UISprite strip;
    public UISprite darkOverlay;
    public UISprite avatar_frame;
    
    
}
