using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Activity <c>SoundManagerActivity</c> that plays the sounds of the application</summary>
/// <remarks>Its clips are loaded from <c>Resources/Sounds</c>. When the project has its own sound
/// manager (a class derived from this one), <see cref="instance"/> gives that one.</remarks>
public class SoundManagerActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    /// <summary>Sound of a button</summary>
    public static AudioClip button;
    /// <summary>Sound of a toggle</summary>
    public static AudioClip toggle;
    /// <summary>Sound of a change of menu</summary>
    public static AudioClip change_menu;
    /// <summary>Sound of a correct answer</summary>
    public static AudioClip exercise_correct;
    /// <summary>Sound of a wrong answer</summary>
    public static AudioClip exercise_wrong;

    // most sounds that play at the same time
    private const int MAX_SOURCES = 8;

    // the audio sources made so far (one for each sound playing at the same time)
    private List<AudioSource> sources = new List<AudioSource>();
    #endregion

    /// <summary>
    /// Gets the sound manager singleton instance (the project's own one when there is one)
    /// </summary>
    public static SoundManagerActivity instance
    {
        get
        {
            if (_instance == null)
            {
                Type derived = findDerivedType();
                PropertyInfo derivedInstance = derived == null ? null :
                    derived.GetProperty("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (derivedInstance != null)
                    _instance = (Activity)derivedInstance.GetValue(null, null);
                else
                    getInstanceFromParent("SoundManagerActivity", ref _instance);
            }
            return (SoundManagerActivity)_instance;
        }
    }

    #region Unity methods
    protected void Awake()
    {
        button = (AudioClip)Resources.Load("Sounds/button");
        toggle = (AudioClip)Resources.Load("Sounds/toggle");
        change_menu = (AudioClip)Resources.Load("Sounds/change_menu");
        exercise_correct = (AudioClip)Resources.Load("Sounds/exercise_correct");
        exercise_wrong = (AudioClip)Resources.Load("Sounds/exercise_wrong");
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Plays a sound
    /// </summary>
    /// <param name="clip">the sound</param>
    /// <param name="delay">seconds before it plays</param>
    /// <param name="loop">whether it plays again and again</param>
    /// <param name="volume">volume (0 to 1)</param>
    public void PlaySound(AudioClip clip, float delay = 0f, bool loop = false, float volume = 1f)
    {
        if (clip == null)
            return;

        AudioSource source = freeSource();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        if (delay > 0f)
            source.PlayDelayed(delay);
        else
            source.Play();
    }

    /// <summary>
    /// Stops every sound that plays
    /// </summary>
    public void StopAllSounds()
    {
        sources.RemoveAll(s => s == null);
        foreach (AudioSource source in sources)
        {
            source.Stop();
            source.loop = false;
        }
    }
    #endregion

    #region Helper methods
    // An audio source that is not playing, made when there is none
    private AudioSource freeSource()
    {
        sources.RemoveAll(s => s == null);
        foreach (AudioSource source in sources)
        {
            if (!source.isPlaying)
                return source;
        }
        // too many sounds at once: the oldest one that does not loop is cut
        if (sources.Count >= MAX_SOURCES)
        {
            foreach (AudioSource source in sources)
            {
                if (!source.loop)
                {
                    source.Stop();
                    sources.Remove(source);
                    sources.Add(source);
                    return source;
                }
            }
        }
        AudioSource added = gameObject.AddComponent<AudioSource>();
        added.playOnAwake = false;
        sources.Add(added);
        return added;
    }

    // The project's own sound manager class, if any
    private static Type findDerivedType()
    {
        foreach (Type type in typeof(SoundManagerActivity).Assembly.GetTypes())
        {
            if (type != typeof(SoundManagerActivity) && typeof(SoundManagerActivity).IsAssignableFrom(type) && !type.IsAbstract)
                return type;
        }
        return null;
    }
    #endregion
}
