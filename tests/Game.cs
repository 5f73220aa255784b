// Starts the game as the host does (example/), once per test, and steps it like a player.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static StringWriter errors;

    // a fresh start on an empty save (or on the save file given), past the start screen's 2.5 s intro
    public static void Start(string prefsPath = null)
    {
        EngineHost.Reset();
        TimeScale.SetTimeNormal();   // 游戏的静态暂停计数：新进程里是0
        EngineHost.PrefsPath = prefsPath;
        errors = new StringWriter();
        Console.SetError(errors);
        Program.Start();
        EngineHost.Wait(3);
    }

    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    public static void Click(string path)
    {
        EngineHost.Click(Find(path));
    }

    public static void Click(Component c)
    {
        EngineHost.Click(c.gameObject);
    }

    // what the scripts threw since the start (the engine logs and goes on, as the real one does)
    public static string Errors { get { return errors.ToString(); } }

    public static void NoErrors()
    {
        Assert.Equal("", Errors);
    }
}
