/*
 * System-type chat cell; SetData writes to the inherited message label, not to the separate text
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemCell : MessageCell
{
    public Text text;

    public override ChatMessageType messageType { get { return ChatMessageType.System; }}

    public void SetData(string message)
    {
        this.message.text = message;
    }
}
