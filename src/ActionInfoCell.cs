/*
 * Two-button info cell: Init writes the message text directly and passes the no and yes strings
 * through the cLocale singleton's SetLabelString, which targets the serialized noText and yesText
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionInfoCell : InfoCellData
{
    [SerializeField]
    private Text noText;

    [SerializeField]
    private Text yesText;



    public override void Init(string message, string noText, string yesText)
    {
        Message.text = message;        
        Singleton<cLocale>.Instance.SetLabelString(noText, NoText);
        Singleton<cLocale>.Instance.SetLabelString(yesText, YesText);
    }

    public Text NoText
    {
        get
        {
            return noText;
        }
    }

    public Text YesText
    {
        get
        {
            return yesText;
        }
    }
}
