/*
 * Routes taps on a champion card to the altar champions panel when that view is open, and
 * otherwise to the view-champions dialog. The rChampionCard on the same GameObject supplies the
 * slot type or the card itself.
 */
using UnityEngine;

public class eChampionCard : MonoBehaviour 
{
	protected eChampionCard() {}
	
	public void ChampionTapped()
	{
		rChampionCard championComponent = base.gameObject.GetComponent<rChampionCard>();

		if (cChampionsPanel.Instance.IsAltarChampionsViewOpen)
		{
			cChampionsPanel.Instance.OpenAssignmentSelectionView(championComponent.championType);
		}
		else
		{
			cViewChampionsDialog.Instance.OpenHeroDetailView(championComponent);
		}
	}

	public void ChampionInfoTapped()
	{
		rChampionCard championComponent = base.gameObject.GetComponent<rChampionCard>();

		if (cChampionsPanel.Instance.IsAltarChampionsViewOpen)
		{
			cChampionsPanel.Instance.OpenHeroDetailView(championComponent);
		}
		else
		{
			cViewChampionsDialog.Instance.OpenHeroDetailView(championComponent);
		}
	}
}
