using UnityEngine;

/// <summary>
/// Tells the player a price is more gold or gems than held, and offers the premium market tab
/// where more can be had.
/// </summary>
public class cNeedCurrency : Singleton<cNeedCurrency>
{
	private bool shouldEnableHUDOnClose;

	protected cNeedCurrency()
	{
	}

	public void ShowNeedCoinsDlg(bool shouldEnableHUDOnClose = true)
	{
		this.shouldEnableHUDOnClose = shouldEnableHUDOnClose;
		Singleton<cYesNoDialog>.Instance.Show("KEY_NOT_ENOUGH_GOLD", "KEY_NOT_ENOUGH_GOLD_MESSAGE", "KEY_GET_MORE", "KEY_CANCEL", OpenGoldMarket, Cancel, false);
	}

	public void ShowNeedDiamondsDlg(bool shouldEnableHUDOnClose = true)
	{
		this.shouldEnableHUDOnClose = shouldEnableHUDOnClose;
		Singleton<cYesNoDialog>.Instance.Show("KEY_NOT_ENOUGH_GEMS", "KEY_NOT_ENOUGH_GEMS_MESSAGE", "KEY_GET_MORE", "KEY_CANCEL", OpenGemsMarket, Cancel, false);
	}

	/// <summary>
	/// The premium market opens over whatever is showing and leaves it as it was on close.
	/// </summary>
	public void OpenGoldMarket()
	{
		Singleton<cPremiumMarketView>.Instance.Open(false, cPremiumMarketView.Tab.Gold, false);
	}

	public void OpenGemsMarket()
	{
		Singleton<cPremiumMarketView>.Instance.Open(false, cPremiumMarketView.Tab.Gems, false);
	}

	/// <summary>
	/// The HUD comes back only when the caller asked for it and no market hides it.
	/// </summary>
	public void Cancel()
	{
		if (shouldEnableHUDOnClose && !Singleton<cMarket>.Instance.isOpen && !Singleton<cPremiumMarketView>.Instance.isOpen)
		{
			Singleton<cHUD>.Instance.EnableHud();
		}
	}
}
