using UnityEngine;

public class eScoutBtnClick : MonoBehaviour
{

    rRaidsCell itemRef;

    // Use this for initialization
    public void Start() {
        // Expects the button to sit exactly two levels below an rRaidsCell. If it doesn't, itemRef
        // is null and OnClick throws.
        itemRef = base.gameObject.transform.parent.transform.parent.GetComponent<rRaidsCell>();
    }

    // Called when button gets clicked
    public void OnClick() {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            return;
        }

        Singleton<cRaids>.Instance.ScoutBtnClicked(itemRef.playerName);
    }

}
