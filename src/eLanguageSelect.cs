/*
 * Forwards the English and Chinese button clicks to the matching cLanguageSelect switch method.
 */
using UnityEngine;

public class eLanguageSelect : MonoBehaviour
{
    public void EnglishButtonClicked()
    {
        Singleton<cLanguageSelect>.Instance.SwitchToEnglish();
    }

    public void ChineseButtonClicked()
    {
        Singleton<cLanguageSelect>.Instance.SwitchToChinese();
    }

}
