/*
 * Announcement-type chat cell whose SetData sets the inherited message label's text and color;
 * badge is not touched here.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllianceCell : MessageCell
{
    public Image badge;

    public override ChatMessageType messageType { get { return ChatMessageType.Announcement; }}

    public void SetData(string message, Color color)
    {
        this.message.text = message;
        this.message.color = color;
    }
}
