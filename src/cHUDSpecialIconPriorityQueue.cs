using System.Collections.Generic;

/// <summary>
/// HUD special icon priority queue
/// </summary>
public class cHUDSpecialIconPriorityQueue : Singleton<cHUDSpecialIconPriorityQueue>
{
    /// <summary>
    /// The special icon priority heap.
    /// </summary>
    private List<KeyValuePair<int, string>> specialIconPriorityHeap;

    /// <summary>
    /// The currently peeked top priorty icon type.
    /// </summary>
    private string currentlyPeekedTopPriortyIconType;

    /// <summary>
    /// Initializes the priority queue
    /// </summary>
    public void InitializePriorityQueue()
    {
        // Must run before any Enqueue, Peek or Dequeue; until then the heap is null and every call
        // through cPriorityQueue fails.
        specialIconPriorityHeap = new List<KeyValuePair<int, string>>();
    }

    /// <summary>
    /// Enqueue the specified priority and bannerType.
    /// </summary>
    /// <param name="priority">Priority.</param>
    /// <param name="bannerType">Banner type.</param>
    public void Enqueue(int priority, string bannerType)
    {
        // The shared cPriorityQueue only works on the list passed in, so this heap stays separate
        // from the market banner heap.
        Singleton<cPriorityQueue>.Instance.Enqueue(priority, bannerType, specialIconPriorityHeap);
    }

    /// <summary>
    /// Dequeue this instance.
    /// </summary>
    public void Dequeue()
    {
        Singleton<cPriorityQueue>.Instance.DequeueValue(specialIconPriorityHeap);
    }

    /// <summary>
    /// Peek this instance.
    /// </summary>
    public string PeekValue()
    {
        return Singleton<cPriorityQueue>.Instance.PeekValue(specialIconPriorityHeap);
    }

    /// <summary>
    /// Gets or sets the currently peeked top priorty banner type.
    /// </summary>
    /// <value>The currently peeked top priorty banner type.</value>
    public string CurrentlyPeekedTopPriortyIconType
    {
        get
        {
            return currentlyPeekedTopPriortyIconType;
        }
        set
        {
            currentlyPeekedTopPriortyIconType = value;
        }
    }

    /// <summary>
    /// Shows the banner on priority.
    /// </summary>
    public void ShowIconInSpecialSlotOnPriority()
    {
        string newBannerType = PeekValue();

        // PeekValue returns string.Empty on an empty heap, never null, so Equals is safe here; an
        // empty heap still moves on to hide the current icon and store the empty type.
        if (newBannerType.Equals(currentlyPeekedTopPriortyIconType))
        {
            return;
        }

        // Hide must run before the field is overwritten, since it picks the icon to hide from the
        // old value.
        HideIconInSpecialSlotOnPriority();
      
        currentlyPeekedTopPriortyIconType = newBannerType;

        if (newBannerType == kHud.ICON_TYPE_SUMMON)
        {
            Singleton<cSummon>.Instance.ShowSummonIcon();
        }
        else if (newBannerType == kHud.ICON_TYPE_FREE_SUMMON)
        {
            Singleton<cSummon>.Instance.ShowFreeSummonIcon();
        }
        else if (newBannerType == kHud.ICON_TYPE_ITEM_PACK)
        {
            // The type can stay on top with no pack to show; the slot is then left empty rather
            // than falling through to the next entry.
            if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack != null)
            {
                Singleton<cLiveOpsHUD>.Instance.ShowItemPackIcon(true, true);
            }
        }
        else if (newBannerType == kHud.ICON_TYPE_GEM_SALE)
        {
            if (Singleton<cData>.Instance.GameData.SalesItem != null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime > 0)
            {
                Singleton<cLiveOpsHUD>.Instance.ShowSalesIcon(true, true);
            }
        }
    }

    /// <summary>
    /// Removes the banner on priority.
    /// </summary>
    public void RemoveIconInSpecialSlotOnPriority(string iconType)
    {
        // Only the top entry can be removed; a type lower in the heap stays queued and may be
        // shown later.
        if (iconType.Equals(currentlyPeekedTopPriortyIconType))
        {        
            // Dequeue drops the heap root, which is assumed to match
            // currentlyPeekedTopPriortyIconType.
            Dequeue();
            ShowIconInSpecialSlotOnPriority();
        }
    }

    /// <summary>
    /// Hides the banner on priority.
    /// </summary>
    private void HideIconInSpecialSlotOnPriority()
    {
        if (currentlyPeekedTopPriortyIconType == kHud.ICON_TYPE_SUMMON)
        {
            Singleton<cSummon>.Instance.HideSummonIcon();
        }
        else if (currentlyPeekedTopPriortyIconType == kHud.ICON_TYPE_FREE_SUMMON)
        {
            Singleton<cSummon>.Instance.HideFreeSummonIcon();
        }
        else if (currentlyPeekedTopPriortyIconType == kHud.ICON_TYPE_ITEM_PACK)
        {
            Singleton<cLiveOpsHUD>.Instance.ShowItemPackIcon(false, false);
        }
        else if (currentlyPeekedTopPriortyIconType == kHud.ICON_TYPE_GEM_SALE)
        {
            // Hiding the gem sale icon also turns the sale off in game data, so it is not just a
            // visual change.
            if (Singleton<cData>.Instance.GameData.SalesItem != null)
            {
                Singleton<cData>.Instance.GameData.SalesItem.EnableSale = false;
            }
            Singleton<cLiveOpsHUD>.Instance.ShowSalesIcon(false, true);
        }
    }
}
