/*
 * Public references for the champions panel: the champion card objects, two temporary assignment
 * cards, guidance and tutorial elements, and one stats bonus label per slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class rChampionsPanel : MonoBehaviour
{
	public GameObject tutorialArrow;
	public List<GameObject> championCardList;
	public UISprite disablingBackground;
	public rTemporaryAssignmentCard temporaryAssignmentCard;
	public rTemporaryAssignmentCard secondTemporaryAssignmentCard;
	public UILabel guidanceLabel;
	public UILabel leftHandStatsBonusLabel;
	public UILabel leaderStatsBonusLabel;
	public UILabel rightHandStatsBonusLabel;

	protected rChampionsPanel() {}
}
