// Stand-in for Google Analytics' Unity plug-in (GoogleAnalyticsV3): an analytics service is not rebuilt;
// hits are kept in memory and sent nowhere.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    /// <summary>The hits logged, in order ("screen: NAME", "event: CATEGORY/ACTION/LABEL/VALUE").</summary>
    public readonly List<string> Hits = new List<string>();

    public void LogScreen(string title) { Hits.Add("screen: " + title); }
    public void LogEvent(string category, string action, string label, long value) { Hits.Add("event: " + category + "/" + action + "/" + label + "/" + value); }
}
