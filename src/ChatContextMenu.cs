/*
 * Context menu header that shows a chat user's name and level as text through SetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatContextMenu : MonoBehaviour
{
    public Text username;
    public Text level;

    public void SetData(string username, int level)
    {
        this.username.text = username;
        this.level.text = level.ToString();
    }
}
