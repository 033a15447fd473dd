/*
 * Tap handlers for the General settings tab. Each one forwards straight to a single controller
 * call: recovery, recovery email, rename, sound and music toggles and the ignored-user list go to
 * cGeneralSettings, and feedback goes to cUserFeedback. No state is kept here.
 */
using UnityEngine;

public class eGeneralSettings : MonoBehaviour
{
    public void RecoverAccountTapped()
    {
      Singleton<cGeneralSettings>.Instance.OpenRecoverAccountDialog();
    }
    
    public void SetRecoveryEmailTapped()
    {
      Singleton<cGeneralSettings>.Instance.OpenSetRecoveryEmailDialog();
    }

    public void RenameUserTapped()
    {
        Singleton<cGeneralSettings>.Instance.OpenRenameUserDialog();
    }

    public void SoundFXToggleTapped()
    {      
        Singleton<cGeneralSettings>.Instance.ChangeSoundFXSettings();
    }

    public void MusicToggleTapped()
    {
        Singleton<cGeneralSettings>.Instance.ChangeMusicSettings();
    }

    public void FeedbackTapped()
    {

        Singleton<cUserFeedback>.Instance.OnShowConversationClick() ;
    }

    public void ShowIgnoredUserList()
    {
        Singleton<cGeneralSettings>.Instance.ShowIgnoredUserList();
    }
}
