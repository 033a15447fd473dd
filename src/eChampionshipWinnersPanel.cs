/*
 * Forwards the winners panel's close button tap to the cChampionshipWinnersPanel singleton.
 */
using UnityEngine;

public class eChampionshipWinnersPanel : MonoBehaviour {
	public void CloseButtonTapped() {
		Singleton<cChampionshipWinnersPanel>.Instance.Close();
	}
}
