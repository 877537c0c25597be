/*
 * Session wraps a Player on a per-session prefs file, and the tests check the first screens,
 * Language lookups and ActivityManager.finishAll. Test parallelization is switched off for the
 * assembly because the tests share static state such as AppPlayerPrefs.language and the activity
 * singletons.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player on a fresh prefs file.</summary>
public class Session : IDisposable
{
    /// <summary>
    /// A fresh GUID per session means no earlier prefs are read. Start reuses the path, so a
    /// restart keeps what was saved.
    /// </summary>
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "anatomy-test-" + Guid.NewGuid().ToString("N") + ".prefs");
    public Player Player;
    public string Screen;

    public Session(string platform = "LinuxPlayer") { Start(platform); }

    public void Start(string platform = "LinuxPlayer")
    {
        // Random is reseeded with the same value on every start so runs repeat.
        UnityEngine.Random.InitState(7);
        Player = new Player(platform, Prefs);
        Screen = Player.Screen();
    }

    public string Do(params string[] commands)
    {
        // Only the last command's screen is kept, and only that screen is checked for 'error:'.
        foreach (string c in commands) Screen = Player.Do(c);
        Assert.DoesNotContain("error:", Screen);
        return Screen;
    }

    /// <summary>
    /// Only the prefs file is removed.
    /// </summary>
    public void Dispose() { if (File.Exists(Prefs)) File.Delete(Prefs); }
}

public class StartTests
{
    [Fact]
    public void StartShowsLoadingThenMainMenu()
    {
        using (Session s = new Session())
        {
            Assert.Contains("LoadSystem:", s.Screen);
            string menu = s.Do("wait 5");
            Assert.Contains("MainMenuGUI/Header/HeaderLabel: ANATOMY", menu);
            Assert.Contains("LEARN", menu);
            Assert.Contains("EXERCISES", menu);
            Assert.Contains("OPTIONS", menu);
            Assert.Contains("[MainMenuGUI/LearnButton]", menu);
        }
    }

    [Fact]
    public void LanguageFollowsChosenLanguageAndMarksMissingKeys()
    {
        using (Session s = new Session())
        {
            Assert.Equal("Learn", Language.Get("learn", "General"));
            string missing = Language.Get("no_such_key", "General");
            Assert.Contains("#!#", missing);
            Assert.Contains("MISSING", missing);
            Assert.Contains("#!#", Language.Get("learn", "no_such_sheet"));
            AppPlayerPrefs.language = "AR";
            // The finally block restores English even when the check fails.
            try { Assert.NotEqual("Learn", Language.Get("learn", "General")); }
            finally { AppPlayerPrefs.language = "EN"; }
        }
    }

    [Fact]
    public void FinishAllSparesTheGivenActivityAndTheExceptionList()
    {
        using (Session s = new Session())
        {
            Activity[] a = new Activity[3];
            for (int i = 0; i < 3; i++)
            {
                a[i] = new UnityEngine.GameObject("A" + i).AddComponent<Activity>();
                ActivityManager.getInstance().register(a[i]);
                // init returns true only on its first call.
                Assert.True(a[i].init());
                Assert.False(a[i].init());
            }
            ActivityManager.getInstance().addActivityToExceptionList(a[2]);
            // finishAll closes a[1], while a[0] and the exception-listed a[2] stay opened. finish
            // on the closed one then returns false.
            ActivityManager.getInstance().finishAll(a[0]);
            Assert.Equal(State.OPENED, a[0].state);
            Assert.Equal(State.CLOSED, a[1].state);
            Assert.Equal(State.OPENED, a[2].state);
            Assert.False(a[1].finish());
        }
    }
}
