using System.Collections.Generic;

/// <summary>Manager <c>ActivityManager</c> of all the activities of the application</summary>
/// <remarks>Finishes them together, but for those in its exception list</remarks>
public class ActivityManager
{
    #region Variables
    private static ActivityManager _instance;

    private List<Activity> activities = new List<Activity>();
    private List<Activity> exceptionList = new List<Activity>();
    #endregion

    public static ActivityManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityManager();
        }
        return _instance;
    }

    #region Control methods
    public void register(Activity activity)
    {
        if (!activities.Contains(activity))
            activities.Add(activity);
    }

    public void addActivityToExceptionList(Activity activity)
    {
        if (!exceptionList.Contains(activity))
            exceptionList.Add(activity);
    }

    /// <summary>Finishes every open activity but except and those of the exception list</summary>
    public void finishAll(Activity except = null)
    {
        // the activities whose objects were destroyed go
        activities.RemoveAll(a => a == null);
        exceptionList.RemoveAll(a => a == null);
        foreach (Activity activity in activities.ToArray())
        {
            if (activity == except || exceptionList.Contains(activity))
                continue;
            if (activity.state == State.CLOSED || activity.state == State.CLOSING)
                continue;
            activity.finish();
        }
    }
    #endregion
}
