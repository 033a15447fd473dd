/*
 * Registers a recovery email for the current player by GET request, showing a loader while the
 * request runs, then turns the reply into exactly one dialog. registerEmail builds the request
 * path and hands EmailRegistrationComplete and EmailRegistrationFailed to cServer as its success
 * and failure callbacks. The success handler hides the loader and checks four status fields in a
 * fixed order, falling back to the success dialog. The failure handler shows the
 * unable-to-register dialog.
 */
using System.Collections.Generic;

public class cSetRecoveryEmailDialogServer : Singleton<cSetRecoveryEmailDialogServer>
{
    private const string REGISTER_EMAIL_URL_STRING = "register_email/f/";

    protected cSetRecoveryEmailDialogServer()
    {
    }

    public void registerEmail(string emailID, string overrideExistingEmail)
    {
        Singleton<SNSLoader>.Instance.Show(false);
        string url = REGISTER_EMAIL_URL_STRING 
        			+ Singleton<cData>.Instance.GameData.UniqueId + "/"
        			+ emailID + "/"
        			+ overrideExistingEmail + "/"
        			+ Singleton<cLocale>.Instance.userLanguage;
        Singleton<cServer>.Instance.SendGetRequest(url, EmailRegistrationComplete, EmailRegistrationFailed, kServer.REQUEST_TYPE.None, false);
    }

    public void EmailRegistrationComplete(Dictionary<string,object> responseDict){
        // The four fields are read before any branch, and each may be null when the reply lacks
        // that key. Every null check below guards that case.
        string invalidEmailStatus = GenericHelper.GetString("i692", responseDict);
        string internalServerErrorStatus = GenericHelper.GetString("i693", responseDict); 
        string anotherEmailRegisteredStatus = GenericHelper.GetString("i3314", responseDict); 
        string thisEmailAlreadyRegisteredStatus = GenericHelper.GetString("i3319", responseDict);
        
        Singleton<SNSLoader>.Instance.Hide();
        
        // The order of checks sets priority. If several fields equal "5002", the
        // already-registered dialog wins, then invalid email, then server error, then another
        // email. A reply where no field equals "5002", including one with all four missing, is
        // treated as success.
        if (thisEmailAlreadyRegisteredStatus != null && thisEmailAlreadyRegisteredStatus.Equals("5002"))
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowThisEmailAlreadyRegisteredDialog();
        } else if (invalidEmailStatus != null && invalidEmailStatus.Equals("5002")) 
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowInvalidEmailDialog();
        } else if (internalServerErrorStatus != null && internalServerErrorStatus.Equals("5002"))
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowInternalServerErrorDialog();
        } else if (anotherEmailRegisteredStatus != null && anotherEmailRegisteredStatus.Equals("5002")) 
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowAnotherEmailRegisteredDialog();
        } else 
        {
            Singleton<cSetRecoveryEmailDialog>.Instance.ShowEmailSuccessfullyRegisteredDialog();
        }

    }

    public void EmailRegistrationFailed(){
    	Singleton<cSetRecoveryEmailDialog>.Instance.ShowUnableToRegisterEmailDialog();
    }

}
