using System.Collections.Generic;

/// <summary>Manager <c>ActivityManager</c> of all the activities of the application</summary>
/// <remarks>Keeps every registered activity so that they can be finished together, but for
/// those in its exception list (activities that must live all the time).</remarks>
public class ActivityManager
{
    #region Variables
    private static ActivityManager _instance;

    private List<Activity> activities = new List<Activity>();
    private List<Activity> exceptionList = new List<Activity>();
    #endregion

    /// <summary>
    /// Gets the ActivityManager singleton instance
    /// </summary>
    /// <returns>the instance</returns>
    public static ActivityManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityManager();
        }
        return _instance;
    }

    #region Control methods
    /// <summary>
    /// Registers an activity
    /// </summary>
    /// <param name="activity">the activity to register</param>
    public void register(Activity activity)
    {
        clean();
        if (activity != null && !activities.Contains(activity))
            activities.Add(activity);
    }

    /// <summary>
    /// Adds an activity to the list of those that <see cref="finishAll"/> does not finish
    /// </summary>
    /// <param name="activity">the activity</param>
    public void addActivityToExceptionList(Activity activity)
    {
        clean();
        if (activity != null && !exceptionList.Contains(activity))
            exceptionList.Add(activity);
    }

    /// <summary>
    /// Finishes every open activity but <paramref name="except"/> and those of the exception list
    /// </summary>
    /// <param name="except">an activity that is not finished</param>
    public void finishAll(Activity except = null)
    {
        clean();
        foreach (Activity activity in activities.ToArray())
        {
            if (activity == null || activity == except || exceptionList.Contains(activity))
                continue;
            if (activity.state == State.CLOSED || activity.state == State.CLOSING)
                continue;
            activity.finish();
        }
    }
    #endregion

    #region Helper methods
    // Removes the activities whose objects were destroyed
    private void clean()
    {
        activities.RemoveAll(a => a == null);
        exceptionList.RemoveAll(a => a == null);
    }
    #endregion
}
