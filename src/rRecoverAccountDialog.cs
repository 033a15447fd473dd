/*
 * Inspector-wired references for the recover-account dialog, grouped as the main form, the
 * confirmation sub-dialog and the get-recovery-pin sub-dialog. Each sub-dialog has its own
 * GameObject root.
 */
using UnityEngine;

public class rRecoverAccountDialog : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel usernameLabel;
    /// <summary>
    /// Input fields are referenced as their UILabel rather than as an input component.
    /// </summary>
    public UILabel usernameInputField;
    public UILabel recoveryPinLabel;
    public UILabel recoveryPinInputField;
    public UILabel getUserPinLabel;
    public UILabel recoverAccountBtnLabel;
    
    /// <summary>
    /// Root of the confirmation sub-dialog, separate from the main form so it can be shown or
    /// hidden on its own.
    /// </summary>
    public GameObject confirmationDialog;
    public UILabel confirmationDialogTitleLabel;
    public UILabel confirmationDialogMessageLabel;
    public UILabel confirmationDialogOkBtnLabel;
    public UILabel confirmationDialogCancelBtnLabel;

    /// <summary>
    /// Root of the pin-request sub-dialog, with its own email field.
    /// </summary>
    public GameObject getRecoveryPinDialog;
    public UILabel getRecoveryPinDialogTitleLabel;
    public UILabel getRecoveryPinDialogSubtitleLabel1;
    public UILabel getRecoveryPinDialogSubtitleLabel2;
    public UILabel getRecoveryPinDialogEmailInputField;
    public UILabel getRecoveryPinDialogEmailMyPinBtnLabel;

}
