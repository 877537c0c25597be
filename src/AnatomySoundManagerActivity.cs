/*
 * Loads three audio clips into static fields during Awake, after the base Awake has run. It also
 * fetches its instance through getInstanceFromParent by class name.
 */
using UnityEngine;

public class AnatomySoundManagerActivity : SoundManagerActivity
{
    protected static Activity _instance;
    /// <summary>
    /// new hides the base class's instance property, so callers must use this type to get the cast.
    /// </summary>
    public static new AnatomySoundManagerActivity instance
    {
        get
        {
            return (AnatomySoundManagerActivity)getInstanceFromParent("AnatomySoundManagerActivity", ref _instance);
        }
    }

    protected void Awake()
    {
        base.Awake();

        //Assign to static variables audios:
        hurt_sound = (AudioClip)Resources.Load("Sounds/hurt_sound");
        heartBeat_sound = (AudioClip)Resources.Load("Sounds/heartBeat_sound");
        respiration_sound = (AudioClip)Resources.Load("Sounds/respiration_sound");
        

        //Set sound - this sound shouldn't be removed when exiting the scene:
        ActivityManager.getInstance().addActivityToExceptionList(this);

    }

    /// <summary>
    /// Static, so the clips are shared by all instances and reloaded on each Awake.
    /// </summary>
    public static AudioClip hurt_sound;
    public static AudioClip heartBeat_sound;
    public static AudioClip respiration_sound;

}
