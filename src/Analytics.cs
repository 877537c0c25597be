using UnityEngine;

/// <summary>Class <c>Analytics</c> that sends the screens and events of the application</summary>
/// <remarks>Hands them on to the <c>GoogleAnalyticsV3</c> component of the "GAv3" object.</remarks>
public class Analytics
{
    #region Variables
    private static Analytics _instance;
    private GoogleAnalyticsV3 googleAnalytics;
    #endregion

    /// <summary>
    /// Gets the Analytics singleton instance
    /// </summary>
    /// <returns>the instance</returns>
    public static Analytics GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Analytics();
        }
        return _instance;
    }

    #region Control methods
    /// <summary>
    /// Sends the name of a screen that is shown
    /// </summary>
    /// <param name="screen">name of the screen</param>
    public void SendScreen(string screen)
    {
        GoogleAnalyticsV3 ga = getTracker();
        if (ga != null)
            ga.LogScreen(screen);
    }

    /// <summary>
    /// Sends an event
    /// </summary>
    /// <param name="category">category of the event</param>
    /// <param name="action">action of the event</param>
    /// <param name="label">label of the event</param>
    public void SendEvent(string category, string action, string label)
    {
        GoogleAnalyticsV3 ga = getTracker();
        if (ga != null)
            ga.LogEvent(category, action, label, 0);
    }
    #endregion

    #region Helper methods
    // The tracker lives on "GAv3" (kept from the loading scene)
    private GoogleAnalyticsV3 getTracker()
    {
        if (googleAnalytics == null)
        {
            GameObject go = GameObject.Find("GAv3");
            if (go != null)
                googleAnalytics = go.GetComponent<GoogleAnalyticsV3>();
        }
        return googleAnalytics;
    }
    #endregion
}
