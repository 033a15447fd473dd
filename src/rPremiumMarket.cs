using UnityEngine;

/// <summary>
/// Inspector references for the premium market: gem and gold tabs, totals, the pack list and the
/// sale banner.
/// </summary>
public class rPremiumMarket : MonoBehaviour
{
	public UILabel titleLabel;

	public UIButton gemsTab;

	public UIButton goldTab;

	public UILabel gemsTabLabel;

	public UILabel goldTabLabel;

	public UILabel coinsLabel;

	public UILabel diamondsLabel;

	public UIScrollView scroll;

	public UIGrid grid;

	public GameObject saleBanner;

	public UILabel saleLabel;

	public UILabel saleTimerLabel;
}
