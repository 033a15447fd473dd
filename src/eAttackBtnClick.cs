using UnityEngine;

public class eAttackBtnClick : MonoBehaviour
{
    // Use this for initialization
    public void Start() {
    }

    // Called when button gets clicked
    public void OnClick() {

        // In tutorial mode the click advances the tutorial instead of starting a real attack.
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            Singleton<cTutorialNew>.Instance.RaidListAttackSelected();
        } else {
            Singleton<cRaids>.Instance.AttackBtnClicked();
        }
    }
}
