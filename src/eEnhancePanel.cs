using UnityEngine;

/// <summary>
/// Button handlers of the enhance panel; each forwards to cEnhancePanel.
/// </summary>
public class eEnhancePanel : MonoBehaviour
{
    public void HeroToBeEnhancedTapped()
    {
        cEnhancePanel.Instance.SelectHeroToBeEnhanced();
    }

    public void HeroInfoTapped()
    {
        cEnhancePanel.Instance.ShowHeroInfoScreen();
    }

    public void FeedersTapped()
    {
        cEnhancePanel.Instance.SelectFeedersForEnhancement();
    }

    public void EnhanceButtonTapped()
    {
        cEnhancePanel.Instance.BeginEnhancement();
    }
}
