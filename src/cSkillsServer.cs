/*
 * Sends skill-point requests to the server and passes the results back to cSkills.
 * AssignSkillPoints builds a GET path from the pending counters and keeps shouldClose until the
 * reply arrives. ReallocateSkillPoints sends only the unique id. Both success handlers apply the
 * "i4" dictionary with UpdateUserData before calling into cSkills, so cSkills redraws from updated
 * data.
 */
using System.Collections.Generic;

public class cSkillsServer : Singleton<cSkillsServer>
{
    protected cSkillsServer()
    {
    }

    /// <summary>
    /// Holds the flag from the latest AssignSkillPoints call until its response handler passes it
    /// back.
    /// </summary>
    private bool shouldClose;

    private const string ASSIGN_SKILL_POINTS_STRING = "sk/f/";
    private const string RESET_SKILL_POINTS_STRING = "sr/f/";

    public void AssignSkillPoints(int attackPoints, int defensePoints, int healthPoints, int energyPoints, int staminaPoints, bool shouldClose)
    {
        this.shouldClose = shouldClose;
        // The path order is attack, defense, stamina, energy, health, which differs from the
        // parameter order.
        string getString = ASSIGN_SKILL_POINTS_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" +
                           attackPoints + "/" + defensePoints + "/" + staminaPoints + "/" + energyPoints + "/" + healthPoints;
        Singleton<cServer>.Instance.SendGetRequest(getString, new cServer.CallBackSuccessDelegate(this.AssignSkillPointsResponse), new cServer.CallBackErrorDelegate(this.AssignSkillPointsError), kServer.REQUEST_TYPE.None, false);
    }

    private void AssignSkillPointsResponse(Dictionary<string, object> responseDict)
    {
        Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i4", responseDict);
        Singleton<cData>.Instance.UpdateUserData(dictionary, true);
        Singleton<cSkills>.Instance.AssignSkillsResponse(shouldClose);
        Singleton<SNSLoader>.Instance.Hide();
    }

    private void AssignSkillPointsError()
    {
        // Hides the loader and shows a failure dialog. The cSkills counters are left untouched, so
        // saving can be tried again.
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show("KEY_FAILED", "KEY_SORRY", cCommonDialog.dialogButtonType.Ok, null);
    }

    public void ReallocateSkillPoints()
    {
        string getString = RESET_SKILL_POINTS_STRING + Singleton<cData>.Instance.GameData.UniqueId;
        Singleton<cServer>.Instance.SendGetRequest(getString, new cServer.CallBackSuccessDelegate(this.ReallocateSkillPointsSuccess), new cServer.CallBackErrorDelegate(this.ReallocateSkillPointsFailure), kServer.REQUEST_TYPE.None, false);
    }

    private void ReallocateSkillPointsSuccess(Dictionary<string, object> responseDict)
    {
        Singleton<SNSLoader>.Instance.Hide();
        if (responseDict != null)
        {
            string @string = GenericHelper.GetString("i161", responseDict);
            // When "i161" holds "5002", the need-diamonds dialog is shown and no user data is
            // applied.
            if (@string != null && @string.Equals("5002"))
            {
                Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
                return;
            }
            Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i4", responseDict);
            Singleton<cData>.Instance.UpdateUserData(dictionary, true);
            Singleton<cSkills>.Instance.ReallocationComplete(dictionary);
        }
    }

    private void ReallocateSkillPointsFailure()
    {
    }
}
