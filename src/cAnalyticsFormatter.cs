/// <summary>
/// Joins the parts with colons, zero-padding the step: ("tutorial","step",7,"intro","complete")
/// gives "tutorial:step07_intro:complete".
/// </summary>
public static class cAnalyticsFormatter
{
    public static string FormatStepEvent(string category, string subCategory, string outcome, int step, string context)
    {
        return category + ":" + subCategory + step.ToString("D2") + "_" + context + ":" + outcome;
    }
}
