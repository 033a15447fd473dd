/*
 * Holds the member sub-menu's inspector-set parts: one label per action, the header and grid
 * transforms, and the background sprite. It also keeps separate objects for the kick, demote, war
 * chief and leader actions, plus a divider.
 */
using UnityEngine;

public class rAllianceSubMenu : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel messageLabel;
	public UILabel scoutLabel;
	public UILabel demoteLabel;
	public UILabel leaderLabel;
	public UILabel warCheifLabel;
	public UILabel kickLabel;
	public UILabel promotionLabel;
    public Transform headerTran;
    public Transform gridTran;

	public GameObject kickGo;
	public GameObject demoteGo;
	public GameObject warCheifGo;
	public GameObject leaderGo;
	public GameObject dividerGo;

	public UISprite bg;
       
}
