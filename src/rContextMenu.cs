/*
 * Inspector-wired supply, ignore and report buttons, plus the text labels of six context menu
 * actions.
 */
using UnityEngine;
using UnityEngine.UI;

public class rContextMenu : MonoBehaviour {
	public GameObject supplyButton;
	public GameObject ignoreButton;
	public GameObject reportButton;

	public Text sendGiftText;
	public Text messageText;
	public Text scoutText;
	public Text ignoreText;
	public Text reportText;
	public Text supplyText;

}
