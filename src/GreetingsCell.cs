/*
 * Greetings-type chat cell whose SetData only writes text into the inherited message label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GreetingsCell : MessageCell
{
    public override ChatMessageType messageType { get { return ChatMessageType.Greetings; }}

    public void SetData(string message)
    {
        this.message.text = message;
    }
}
