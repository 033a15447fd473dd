using UnityEngine;

/// <summary>
/// One package card in the gift shop; info holds the package it shows.
/// </summary>
public class rGiftCard : MonoBehaviour {
	public mGiftSupply info;
	public UILabel titleLbl;
	public UILabel senderLbl;
	public UILabel expiryLbl;
	public UISprite icon;
}
