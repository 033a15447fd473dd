/*
 * Tap handler that buys the hero stored on the sibling rHeroBuyerCell.
 */
using UnityEngine;

public class eHeroBuyerCell : MonoBehaviour {

public void HeroTapped(){
        rHeroBuyerCell cell = gameObject.GetComponent<rHeroBuyerCell>();
        Singleton<cHeroBuyerDialog>.Instance.BuyHero(cell.hero);
}
	
}
