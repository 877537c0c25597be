using System.Collections.Generic;
using UnityEngine;

/// <summary>Activity <c>SoundManagerActivity</c> that plays the sounds of the application</summary>
public class SoundManagerActivity : Activity
{
    #region Variables
    public static AudioClip button;
    public static AudioClip toggle;
    public static AudioClip change_menu;
    public static AudioClip exercise_correct;
    public static AudioClip exercise_wrong;

    // one audio source for each sound playing at the same time
    private List<AudioSource> sources = new List<AudioSource>();
    #endregion

    /// <summary>The project's own sound manager, so that every sound is played and stopped by one</summary>
    public static SoundManagerActivity instance
    {
        get { return AnatomySoundManagerActivity.instance; }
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
    public void PlaySound(AudioClip clip, float delay = 0f, bool loop = false, float volume = 1f)
    {
        AudioSource source = sources.Find(s => !s.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            sources.Add(source);
        }
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.PlayDelayed(delay);
    }

    public void StopAllSounds()
    {
        foreach (AudioSource source in sources)
            source.Stop();
    }
    #endregion
}
