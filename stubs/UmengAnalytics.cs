// Stand-in for the Umeng analytics service: it records each event and logs it, and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class UmengAnalytics
{
    public static UmengAnalytics Instence = new UmengAnalytics();

    /// <summary>The events recorded, as "kind name".</summary>
    public readonly List<string> Events = new List<string>();

    public void AnalyticsStartLvel(string level) => Record("start " + level);

    public void AnalyticsFinishLvel(string level) => Record("finish " + level);

    public void AnalyticsEvent(string eventId) => Record("event " + eventId);

    void Record(string e)
    {
        Events.Add(e);
        Debug.Log("[analytics] " + e);
    }
}
