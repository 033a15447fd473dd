/*
 * Forwards the dialog's close and continue button taps to cEmailAlreadyExistsDialog.
 */
using UnityEngine;

public class eEmailAlreadyExistsDialog : MonoBehaviour
{
    public void CloseButtonTapped()
    {
        Singleton<cEmailAlreadyExistsDialog>.Instance.Close();
    }
    public void ContinueButtonTapped()
    {
        Singleton<cEmailAlreadyExistsDialog>.Instance.ContinueRegisterEmail();
    }
}
