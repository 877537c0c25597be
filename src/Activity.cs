using UnityEngine;

/// <summary>Base class <c>Activity</c> of every activity of the application: opened with init, closed with finish</summary>
public class Activity : MonoBehaviour
{
    #region Variables
    protected State _state = State.CLOSED;

    // OPENING when it runs, CLOSED when it is frozen
    protected State condition = State.OPENING;

    // the one object that groups all the activities
    private static GameObject activitiesGroup;
    #endregion

    #region Properties
    public State state
    {
        get { return _state; }
    }

    public State setState
    {
        set { _state = value; }
    }
    #endregion

    #region Control methods
    /// <summary>Opens the activity; false when it was open</summary>
    public virtual bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        setState = State.OPENED;
        return true;
    }

    /// <summary>Closes the activity; false when it was closed</summary>
    public virtual bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        setState = State.CLOSED;
        return true;
    }

    public virtual void freeze()
    {
        condition = State.CLOSED;
    }

    public virtual void unfreeze()
    {
        condition = State.OPENING;
    }
    #endregion

    #region Helper methods
    public static void moveToActivitiesGroup(Activity activity)
    {
        if (activitiesGroup == null)
            activitiesGroup = new GameObject("Activities");
        activity.transform.parent = activitiesGroup.transform;
    }

    /// <summary>The activity of a class name, made and registered the first time</summary>
    public static Activity getInstanceFromParent(string name, ref Activity instance)
    {
        if (instance == null)
        {
            // Create GameObject and add attach dynamically
            instance = (Activity)new GameObject(name).AddComponent(typeof(Activity).Assembly.GetType(name));
            ActivityManager.getInstance().register(instance);
            moveToActivitiesGroup(instance);
        }
        return instance;
    }
    #endregion
}
