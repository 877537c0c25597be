using UnityEngine;

/// <summary>Class <c>Analytics</c>: sends the screens and events to the <c>GoogleAnalyticsV3</c> of "GAv3"</summary>
public class Analytics
{
    private static Analytics _instance;

    public static Analytics GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Analytics();
        }
        return _instance;
    }

    #region Control methods
    public void SendScreen(string screen)
    {
        tracker().LogScreen(screen);
    }

    public void SendEvent(string category, string action, string label)
    {
        tracker().LogEvent(category, action, label, 0);
    }
    #endregion

    // The tracker lives on "GAv3" (kept from the loading scene)
    private static GoogleAnalyticsV3 tracker()
    {
        return GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
    }
}
