/*
 * Plain data passed from cLevelUp to cLevelUpView for one level-up dialog.
 */
using System.Collections.Generic;

public class mLevelUpViewData
{
	public int playerLevel;
	public int gemsCount;
	public int skillPointsCount;
	public List<mIsoObjectExt> unlockedItems;
	
	public mLevelUpViewData() {}
}
