/*
 * Base for info cells that holds a serialized message label. The default Init ignores the optional
 * no and yes strings.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class InfoCellData : MonoBehaviour
{
    [SerializeField]
    private Text message;

    public Text Message 
    { 
        get
        {
            return message;
        }
    }

    public virtual void Init(string message, string noText = null, string yesText = null)
    {
        Message.text = message;
    }
}
