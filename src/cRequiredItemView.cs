/*
 * Shows a dialog saying the player's attack or defense score is below what is required, with a
 * button to the market. Open builds the panel under the HUD camera, registers it on the view stack
 * with Close as its callback, and Init fills the text. Init turns off the hub map's 2D camera
 * events, and Close turns them back on through the hub-map check after popping and destroying the
 * panel. GoToMainMarket closes this dialog and the hub HUD before opening the main market.
 */
using UnityEngine;

public class cRequiredItemView : Singleton<cRequiredItemView>
{
    private cRequiredItemView (){}

    rRequiredItemView requiredItemViewRef;
    GameObject requiredItemView;

    public void Open(int requiredAttackScore, int requiredDefenseScore, int playerAttackScore, int playerDefenseScore)
    {
        requiredItemView = Instantiate(Resources.Load("RequiredItemPanel")) as GameObject;
        cViewStack.Instance.PushView(requiredItemView, Close, ViewScreen.Dialog);
        requiredItemView.transform.parent = cHUD.Instance.hudRefs.camera.transform;
        requiredItemView.transform.localPosition = Vector3.zero;
        requiredItemView.transform.localScale = Vector3.one;

        requiredItemViewRef = requiredItemView.GetComponent<rRequiredItemView>();

        Init(requiredAttackScore, requiredDefenseScore, playerAttackScore, playerDefenseScore);
    }

    void Init(int requiredAttackScore, int requiredDefenseScore, int playerAttackScore, int playerDefenseScore)
    {
        cHubMapPanel.Instance.Enable2DCameraEventType(false);

        #region TITLE AND DESCRIPTION
        requiredItemViewRef.titleLabel.text = cLocale.Instance.GetString("KEY_NOT_STRONG_ENOUGH");

        // A score falls short only when required minus player is positive, so equal scores pass.
        // Two shortfalls take the first branch; with none, no message is set and both labels keep
        // their prefab colour.
        if ((requiredAttackScore - playerAttackScore > 0) && (requiredDefenseScore - playerDefenseScore > 0 ))
        {
            requiredItemViewRef.messageTextLabel.text = cLocale.Instance.GetString("KEY_NEED_MORE_ATTACK_DEFENSE");

            requiredItemViewRef.requiredAttackScoreLabel.GetComponent<UILabel>().color = Color.red;
            requiredItemViewRef.requiredDefenseScoreLabel.GetComponent<UILabel>().color = Color.red;
        }
        else if ((requiredAttackScore - playerAttackScore) > 0)
        {
			requiredItemViewRef.messageTextLabel.text = cLocale.Instance.GetString("KEY_NEED_MORE_ATTACK");
			requiredItemViewRef.requiredAttackScoreLabel.GetComponent<UILabel>().color = Color.red;
        }
        else if ((requiredDefenseScore - playerDefenseScore) > 0)
        {
			requiredItemViewRef.messageTextLabel.text = cLocale.Instance.GetString("KEY_NEED_MORE_DEFENSE");
			requiredItemViewRef.requiredDefenseScoreLabel.GetComponent<UILabel>().color = Color.red;
        }
        #endregion
        requiredItemViewRef.requiredAttackScoreLabel.text = cLocale.Instance.GetString("KEY_REQUIRED") + "!";

        // Each label shows "x " followed by the required number, for example "x 40".
        requiredItemViewRef.requiredAttackScoreLabel.text = "x " + requiredAttackScore;
        requiredItemViewRef.requiredDefenseScoreLabel.text = "x " + requiredDefenseScore;

        requiredItemViewRef.buyButtonLabel.text = cLocale.Instance.GetString("KEY_GO_TO_MARKET");
    }

    public void Close()
    {
        cViewStack.Instance.PopView(requiredItemView);
        requiredItemView = null;
        cHubMapPanel.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
        // Destroyed through the component because the GameObject field was cleared above.
        Destroy(requiredItemViewRef.gameObject);
        requiredItemViewRef = null;
    }

    public void GoToMainMarket()
    {
        Close();
        cHubHUD.Instance.Close();
        cMarket.Instance.Open(cMarket.MarketType.mainDialog);
    }
}
