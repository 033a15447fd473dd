using System.Collections.Generic;

/// <summary>
/// Market banner priority queue.
/// </summary>
public class cMarketBannerPriorityQueue : Singleton<cMarketBannerPriorityQueue>
{
    /// <summary>
    /// The market banner priority heap.
    /// </summary>
    private List<KeyValuePair<int, string>> marketBannerPriorityHeap;

    /// <summary>
    /// The currently peeked top priorty banner type.
    /// </summary>
    private string currentlyPeekedTopPriortyBannerType;

    /// <summary>
    /// Initializes the priority queue
    /// </summary>
    public void InitializePriorityQueue()
    {
        // Must run before use; otherwise the shared queue works on a null list.
        marketBannerPriorityHeap = new List<KeyValuePair<int, string>>();
    }

    /// <summary>
    /// Enqueue the specified priority and bannerType.
    /// </summary>
    /// <param name="priority">Priority.</param>
    /// <param name="bannerType">Banner type.</param>
    public void Enqueue(int priority, string bannerType)
    {
        Singleton<cPriorityQueue>.Instance.Enqueue(priority, bannerType, marketBannerPriorityHeap);
    }

    /// <summary>
    /// Dequeue this instance.
    /// </summary>
    public void Dequeue()
    {
        Singleton<cPriorityQueue>.Instance.DequeueValue(marketBannerPriorityHeap);
    }

    /// <summary>
    /// Peek this instance.
    /// </summary>
    public string PeekValue()
    {
        return Singleton<cPriorityQueue>.Instance.PeekValue(marketBannerPriorityHeap);
    }

    /// <summary>
    /// Gets or sets the currently peeked top priorty banner type.
    /// </summary>
    /// <value>The currently peeked top priorty banner type.</value>
    public string CurrentlyPeekedTopPriortyBannerType
    {
        get
        {
            return currentlyPeekedTopPriortyBannerType;
        }
        set
        {
            currentlyPeekedTopPriortyBannerType = value;
        }
    }

    /// <summary>
    /// Shows the banner on priority.
    /// </summary>
    public void ShowBannerOnPriority()
    {
        string newBannerType = PeekValue();

        // An empty heap peeks as string.Empty, so this never compares against null.
        if(newBannerType.Equals(currentlyPeekedTopPriortyBannerType))
        {
            return;
        }

        // Must run while the field still holds the banner being replaced.
        HideBannerOnPriority();
      
        currentlyPeekedTopPriortyBannerType = newBannerType;

        if(newBannerType == kHud.ICON_TYPE_ITEM_PACK)
        {
            if(Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack != null)
            {
                Singleton<cLiveOpsHUD>.Instance.ShowItemPackBanner(true);
            }
        }
        else if(newBannerType == kHud.ICON_TYPE_GEM_SALE)
        {
            if(Singleton<cData>.Instance.GameData.SalesItem != null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime > 0)
            {
                Singleton<cLiveOpsHUD>.Instance.ShowSalesBanner(true);
            }
        }
    }

    /// <summary>
    /// Removes the banner on priority.
    /// </summary>
    public void RemoveBannerOnPriority(string bannerType)
    {
        // Only the banner currently shown can be dequeued; lower entries stay in the heap.
        if(bannerType.Equals(currentlyPeekedTopPriortyBannerType))
        {        
            Dequeue();
            ShowBannerOnPriority();
        }
    }

    /// <summary>
    /// Hides the banner on priority.
    /// </summary>
    private void HideBannerOnPriority()
    {
        if(currentlyPeekedTopPriortyBannerType == kHud.ICON_TYPE_ITEM_PACK)
        {
            Singleton<cLiveOpsHUD>.Instance.ShowItemPackBanner(false);
        }
        else if(currentlyPeekedTopPriortyBannerType == kHud.ICON_TYPE_GEM_SALE)
        {
            // Turns the sale off in game data as well as hiding its banner.
            Singleton<cData>.Instance.GameData.SalesItem.EnableSale = false;
            Singleton<cLiveOpsHUD>.Instance.ShowSalesBanner(false);
        }
    }
}
