/*
 * Base chat row for the table view. Every frame it sizes its LayoutElement to baseHeight plus the
 * message text's current rect height. It then reports that height with its row through
 * onCellHeightChanged.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class MessageCell : Tacticsoft.TableViewCell
{
    [Serializable]
    public class CellHeightChangedEvent : UnityEvent<int, float>{};

    public CellHeightChangedEvent    onCellHeightChanged;
    public float baseHeight;
    public LayoutElement layoutElement;
    public Text message;

    public int row { get; set; }

    public abstract ChatMessageType messageType { get; }

    void Update()
    {
        AdjustHeight();
    }

    private void AdjustHeight()
    {
        float messageHeight = message.rectTransform.rect.height;
        float newHeight     = baseHeight + messageHeight;

        layoutElement.minHeight = newHeight;
        layoutElement.preferredHeight = newHeight;

        // Fires every frame even when the height has not changed; row is whatever the owner last
        // assigned, 0 by default.
        onCellHeightChanged.Invoke(row, newHeight);
    }
}
