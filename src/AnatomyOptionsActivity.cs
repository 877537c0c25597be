/*
 * Specialises the options screen. The shared instance is fetched through getInstanceFromParent by
 * class name. init and finish defer to the base class and set the state only when it succeeds.
 */
using UnityEngine;
public class AnatomyOptionsActivity : OptionsActivity
{

    /// <summary>
    /// Typed as Activity so it can be passed by ref to getInstanceFromParent. The property casts
    /// the result.
    /// </summary>
    protected static Activity _instance;
    public static AnatomyOptionsActivity instance
    {
        get
        {
            return (AnatomyOptionsActivity)getInstanceFromParent("AnatomyOptionsActivity", ref _instance);
        }
    }


    public override bool init()
    {

        if (base.init())
        {


            setState = State.OPENED;
            return true;
        }
        else
            return false;

    }



    public override bool finish()
    {
        if (base.finish())
        {
            setState = State.CLOSED;
            return true;
        }
        else
        {
            return false;
        }


    }

}
