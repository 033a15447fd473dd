/*
 * Holds the widget references for one iso dialog. cIsoUIView reads them in Awake from both
 * dialogs: the prepurchase one supplies the backgrounds, caption, rotate, cancel and place labels
 * and buttons, and the tapped-object one supplies the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class rIsoDlgBtn : MonoBehaviour
{
	/// <summary>
	/// In both dialogs the last entry is never faded by cIsoUIView's show methods.
	/// </summary>
	public List<UISprite> buttonBgs;
	public UILabel rotateLbl;
	public UILabel cancelLbl;
	public UILabel placeLbl;
	public UILabel infoLbl;
	public UILabel storeLbl;
	public UILabel sellLbl;
	public UILabel plantLbl;
	public UILabel caption;
	public UILabel upgradeLbl;

	public GameObject infoBtn;
	public GameObject plantBtn;
	public GameObject sellBtn;
	public GameObject upgradeBtn;
	public TweenScale plantBtnTweenScale;
	public UISprite plantBtnSprite;
	public UIButton plantBtnUIButton;
	public UISprite storeBtnSprite;
	public UIButton storeBtnUIButton;
	public UISprite sellBtnSprite;
	public UIButton sellBtnUIButton;
	public UISprite rotateBtnSprite;
	public UISprite infoBtnSprite;
	public UISprite placeBtnSprite;
	public UIButton rotateBtnUIButton;
	public UIButton infoBtnUIButton;
	public UIButton placeBtnUIButton;
	public UIButton upgradeBtnUIButton;
	public UISprite upgradeBtnSprite;
	public UIButton cancelBtnUIButton;
	public UISprite cancelBtnSprite;
}
