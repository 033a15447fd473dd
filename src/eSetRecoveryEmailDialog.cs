/*
 * Forwards the close and OK taps on the set-recovery-email dialog to cSetRecoveryEmailDialog.
 */
using UnityEngine;

public class eSetRecoveryEmailDialog : MonoBehaviour
{
    public void CloseTapped()
    {
        Singleton<cSetRecoveryEmailDialog>.Instance.Close();
    }

    public void OkTapped()
    {
        Singleton<cSetRecoveryEmailDialog>.Instance.SetEmail();
    }
}
