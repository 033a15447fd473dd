using UnityEngine;

/// <summary>
/// Class holding all references of the dominion dialog, NEVER define methods here.
/// </summary>
public class rDominion : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel buildingsCount;
	public UILabel defenceCount;
	public UILabel decorCount;
	public UILabel floorsCount;
	public UILabel farmPlotsCount;
	public UILabel growingCount;
	public UILabel grownCount;
	public UILabel storedCount;
	public UILabel attackValue;
	public UILabel defenseValue;
	public UILabel incomeValue;
}
