using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player's scene on fresh PlayerPrefs and plays it as the player does.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected Scene scene;
    /// <summary>The last prize a card sent when scratched, -1 before any.</summary>
    protected int prize = -1;
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "scratchgame-test-prefs.txt"));
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Console.SetOut(output);
        PrizeManager.PrizeMessage += RecordPrize;
    }

    void RecordPrize(int amount) { prize = amount; }

    public void Dispose()
    {
        PrizeManager.PrizeMessage -= RecordPrize;
        Console.SetOut(console);
    }

    /// <summary>Stores the given prefs (today's bonus already taken unless given), then starts the game.</summary>
    protected void Start(int balance = 0, int levelID = 0, int xp = 0, int lastBonus = -1)
    {
        PlayerPrefs.SetInt("Balance", balance);
        PlayerPrefs.SetInt("LevelID", levelID);
        PlayerPrefs.SetInt("CurrentXP", xp);
        PlayerPrefs.SetInt("LastBonus", lastBonus < 0 ? DateTime.Now.DayOfYear : lastBonus);
        Restart();
    }

    protected void Restart()
    {
        Engine.Clear();
        scene = Scene.Build();
        Engine.Step();
    }

    protected void Tap(string name)
    {
        Assert.True(Engine.Tap(name), name + " is not on screen");
        Engine.Step();
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < seconds / Engine.FrameTime, "timed out");
            Engine.Step();
        }
    }

    protected static T Find<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

    protected static string TextOf(string name) { return Find<Text>(name).text; }

    protected static bool On(string name) { return Find<Button>(name).interactable; }

    protected static bool Shown(string name) { return Engine.Find(name) != null; }

    protected static int Balance { get { return int.Parse(TextOf("Balance")); } }

    /// <summary>Chooses a level and waits until its ticket is in place.</summary>
    protected void Play(int level)
    {
        Tap("Level" + level);
        Wait(3);
    }

    /// <summary>Horizontal strokes over the whole ticket, one drag each.</summary>
    protected void ScratchAll()
    {
        for (float y = 0.2f; y < 0.7f; y += 0.03f)
        {
            scene.Drag(0.1f, y, 0.9f, y);
            while (Engine.HasInput) Engine.Step();
        }
        Wait(0.3f);
    }
}
