/*
 * Forwards taps from the recover-account dialog and its two sub-dialogs, confirmation and
 * get-recovery-pin, to cRecoverAccountDialog.
 */
using UnityEngine;

public class eRecoverAccountDialog : MonoBehaviour
{
    
    public void CloseTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.Close();
    }

    public void RecoverAccountTapped()
    {
        // The recover button only triggers validation. RecoverAccount itself is reached through
        // the confirmation dialog's OK handler below.
        Singleton<cRecoverAccountDialog>.Instance.ValidateUsernameAndPin();
    }

    public void GetRecoveryPinButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.OpenGetRecoveryPinDialog();
    }

    public void ConfirmationDialogOkButtonTapped()
    {
        // This is the only handler here that calls RecoverAccount, so recovery runs only after the
        // user confirms.
        Singleton<cRecoverAccountDialog>.Instance.RecoverAccount();
    }

    public void ConfirmationDialogCancelButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.CloseConfirmationDialog();
    }

    public void GetRecoveryPinDialogCloseButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.CloseGetRecoveryPinDialog();
    }

    /// <summary>
    /// Email My Pin sends the pin request, while the close handler above only hides the pin
    /// sub-dialog.
    /// </summary>
    public void GetRecoveryPinDialogEmailMyPinButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.EmailPin();
    }
    #region Enable Submit
    public void userNameSubmit(){
    }         
    #endregion



}
