using System;
using UnityEngine;

/// <summary>Base class <c>Activity</c> of every activity of the application</summary>
/// <remarks>An activity is a MonoBehaviour that is opened with <see cref="init"/> and closed
/// with <see cref="finish"/>. Every activity lives under the one "Activities" object.</remarks>
public class Activity : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Name of the object that groups all the activities
    /// </summary>
    public const string ACTIVITIES_GROUP = "Activities";

    /// <summary>
    /// Current state of the activity
    /// </summary>
    protected State _state = State.CLOSED;

    /// <summary>
    /// Frozen condition of the activity: OPENING when it runs, CLOSED when it is frozen
    /// </summary>
    protected State condition = State.OPENING;

    private static GameObject activitiesGroup;
    #endregion

    #region Properties
    /// <summary>
    /// Gets the current state of the activity
    /// </summary>
    public State state
    {
        get { return _state; }
    }

    /// <summary>
    /// Sets the current state of the activity
    /// </summary>
    public State setState
    {
        set { _state = value; }
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Method to initialize activity
    /// </summary>
    /// <returns>true when the activity was opened, false when it was already open</returns>
    public virtual bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        setState = State.OPENED;
        return true;
    }

    /// <summary>
    /// Method to finish activity
    /// </summary>
    /// <returns>true when the activity was closed, false when it was already closed</returns>
    public virtual bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        setState = State.CLOSED;
        return true;
    }

    /// <summary>
    /// Freezes the activity: it stops running until <see cref="unfreeze"/>
    /// </summary>
    public virtual void freeze()
    {
        condition = State.CLOSED;
    }

    /// <summary>
    /// Unfreezes the activity: it runs again
    /// </summary>
    public virtual void unfreeze()
    {
        condition = State.OPENING;
    }
    #endregion

    #region Helper methods
    /// <summary>
    /// Moves an activity under the object that groups all the activities
    /// </summary>
    /// <param name="activity">the activity to move</param>
    public static void moveToActivitiesGroup(Activity activity)
    {
        if (activity == null)
            return;

        if (activitiesGroup == null)
        {
            activitiesGroup = GameObject.Find("/" + ACTIVITIES_GROUP);
            if (activitiesGroup == null)
                activitiesGroup = new GameObject(ACTIVITIES_GROUP);
        }
        activity.transform.parent = activitiesGroup.transform;
    }

    /// <summary>
    /// Gets the activity of a class name, creating and registering it the first time
    /// </summary>
    /// <param name="name">name of the activity class</param>
    /// <param name="instance">the static variable that keeps the instance</param>
    /// <returns>the instance of the activity</returns>
    public static Activity getInstanceFromParent(string name, ref Activity instance)
    {
        if (instance == null)
        {
            Type type = typeof(Activity).Assembly.GetType(name);
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
                throw new ArgumentException("No activity class named " + name);

            // Create GameObject and add attach dynamically
            GameObject go = new GameObject(name);
            instance = (Activity)go.AddComponent(type);
            ActivityManager.getInstance().register(instance);
            moveToActivitiesGroup(instance);
        }
        return instance;
    }
    #endregion
}
