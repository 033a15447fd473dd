using UnityEngine;

/// <summary>
/// Class holding all references of the hub HUD (top bar with the player's figures, clouds, the
/// lower quest strip and its post-quest and completed states), NEVER define methods here.
/// </summary>
public class rHubHUD : MonoBehaviour
{
	// Top bar
	public UISprite topHUD;
	public UILabel hubName;
	public UILabel playerGold;
	public UILabel playerGems;
	public UILabel playerLevel;
	public UILabel playerEnergy;
	public UISprite levelProgressBar;
	public UISprite energyProgressBar;
	public UISprite autoDrinkBottleContainer;
	public UILabel boostEnergyValue;
	public UIButton closeButton;
	public UIButton backButton;

	// Clouds covering the map while it loads
	public UISprite leftCloudContainer;
	public UISprite rightCloudContainer;

	// Lower quest strip
	public UISprite lowerHUDBackground;
	public UISprite lowerHUDLockedBackground;
	public UISprite normalQuestStrip;
	public UILabel questName;
	public UISprite questCompletedOnceIndicator;
	public UISprite questProgressBar;
	public UILabel questProgressLabel;
	public UILabel rewardLabel;
	public UILabel requiredLabel;
	public UILabel rewardExpValueLabel;
	public UILabel rewardGoldValueLabel;
	public UILabel requiredArmyCountLabel;
	public UILabel requiredEnergyLabel;
	public UILabel questButtonLabel;
	public UILabel doQuestLbl;

	// Locked quest strip
	public UILabel lockedStateQuestName;
	public UILabel requiredLevelLabel;

	// Strip shown after a quest attempt
	public UISprite postQuestStrip;
	public UILabel rewardsEarnedText;
	public UILabel rewardedExp;
	public UILabel rewardedGold;
	public UISprite questAttemptedStrip;
	public UILabel percentageCompleteLabel;
	public UILabel completeText;
	public UISprite questCompletedStrip;
	public UILabel questCompletedText;

	// Blockers and tutorial
	public UISprite mapBlocker;
	public UISprite tutorialBlocker;
	public GameObject doJobArrow;
	public GameObject doJobPopup;
}
