/*
 * Holds one hero buyer cell's hero data and its UI widgets.
 */
using UnityEngine;

public class rHeroBuyerCell : MonoBehaviour {
		public mHeroBase hero;
		public UILabel heroName;
		public UITexture heroImage;
		public UILabel heroAttack;
		public UILabel heroGrade;
		public UILabel heroDefense;
				
}
