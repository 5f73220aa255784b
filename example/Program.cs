// The start: the engine's part for the game's scripts. Boots with MovieData, builds the scene "LoadUI" when the
// game asks for it, runs frames and reads commands: click PATH, back, wait SECONDS, show, quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.PrefsPath = args.Length > 0 ? args[0] : "game.prefs";
        Start();
        Console.WriteLine("commands: click PATH | back | wait SECONDS | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] cmd = line.Trim().Split(new[] { ' ' }, 2);
            if (!Run(cmd[0], cmd.Length > 1 ? cmd[1].Trim() : "")) break;
        }
        EngineHost.Quit();
    }

    // the boot scene holds MovieData, which asks for "LoadUI"; the host builds a scene when it is loaded
    public static void Start()
    {
        EngineHost.SceneLoaded += name => { if (name == "LoadUI") LoadUIScene.Build(); };
        new GameObject("MovieData").AddComponent<MovieData>();
        EngineHost.Step(2);
    }

    static bool Run(string cmd, string arg)
    {
        switch (cmd)
        {
            case "click":
                GameObject go = GameObject.Find(arg);
                if (go == null) Console.WriteLine("no active object " + arg);
                else EngineHost.Click(go);
                break;
            case "back":
                EngineHost.PressEscape();
                break;
            case "wait":
                EngineHost.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "show":
                foreach (GameObject root in EngineHost.Roots) Show(root.transform, "");
                break;
            case "quit":
                return false;
            case "":
                EngineHost.Step();
                break;
            default:
                Console.WriteLine("unknown command " + cmd);
                break;
        }
        return true;
    }

    // active objects as paths, with the text they show
    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        path += "/" + t.name;
        Text text = t.GetComponent<Text>();
        Console.WriteLine(text != null && text.text != "" ? path + "  \"" + text.text + "\"" : path);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path);
    }
}
