using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player on a fresh prefs file.</summary>
public class Session : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "anatomy-test-" + Guid.NewGuid().ToString("N") + ".prefs");
    public Player Player;
    public string Screen;

    public Session(string platform = "LinuxPlayer") { Start(platform); }

    public void Start(string platform = "LinuxPlayer")
    {
        UnityEngine.Random.InitState(7);
        Player = new Player(platform, Prefs);
        Screen = Player.Screen();
    }

    public string Do(params string[] commands)
    {
        foreach (string c in commands) Screen = Player.Do(c);
        Assert.DoesNotContain("error:", Screen);
        return Screen;
    }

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
}
