/*
 * Game code logs analytics through these methods, and each one passes its event name or purchase
 * to the shared cAnalyticsProcessor singleton. The tutorial-step method first builds its event
 * name with cAnalyticsFormatter.
 */
using System;
public class cAnalytics : Singleton<cAnalytics>
{
    /// <summary>
    /// Logs the completion of a tutorial step.
    /// </summary>
    public void LogTutorialStepEnd(int step, String context)
    {
        // Step 3 with context "intro" gives "tutorial:step03_intro:complete", because D2 pads
        // single-digit steps to two digits.
        string formattedEvent = cAnalyticsFormatter.FormatStepEvent(
            kAnalytics.CATEGORY_TUTORIAL,
            kAnalytics.SUB_CATEGORY_STEP,
            kAnalytics.OUTCOME_COMPLETE,
            step,
            context);

        Singleton<cAnalyticsProcessor>.Instance.LogEvent(formattedEvent);
    }

    #region External Interface
    public void LogTransaction(string productId, string recipt = null, string signature = null)
    {
        Singleton<cAnalyticsProcessor>.Instance.LogTransaction(productId, recipt, signature);
    }

    public void LogEvent(string eventName)
    {
        Singleton<cAnalyticsProcessor>.Instance.LogEvent(eventName);
    }

    public void LogEvent(string eventName, object parameter)
    {
        Singleton<cAnalyticsProcessor>.Instance.LogEvent(eventName);
    }
    #endregion
}
