// Runs the game as a new run of the example does, from its first scene, and plays it with the
// example's own commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static StringWriter output;

    static Game() { Scenes.Register(); }

    /// <summary>A fresh run: the save holds only the given "key=value" pairs, and the game's statics
    /// are as a new start leaves them.</summary>
    public static void Start(string scene = "Loading", bool mobile = false, string save = "")
    {
        Engine.Reset();
        Application.isMobilePlatform = mobile;
        foreach (var type in typeof(GameManager).Assembly.GetTypes())
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, null);
        Program.Save(save.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        Console.SetOut(output = new StringWriter());
        Engine.Open(scene);
    }

    /// <summary>From the start through the title (after the given commands there) to the level's briefing.</summary>
    public static void Play(int level, int theme = 1, bool mobile = false, string save = "", params string[] onTitle)
    {
        Start(mobile: mobile, save: save);
        Do("frames 100");
        Do(onTitle);
        Do("press PLAY", "frames 40");
        for (int i = 1; i < theme; i++) Do("press NEXT");
        Do("press T " + theme, "frames 60", "press LEVEL " + level, "frames 60");
    }

    /// <summary>Level 1 won: the target ahead, then the guard, then the complete screen.</summary>
    public static void WinLevelOne(int theme = 1, string save = "")
    {
        Play(1, theme, save: save);
        Do("press START", "frames 1", "key F", "frames 1", "mouse -4.36 0", "frames 160", "key F", "frames 300");
    }

    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    public static string Output => output.ToString();

    /// <summary>What the example's "show" prints.</summary>
    public static string Screen()
    {
        int from = output.GetStringBuilder().Length;
        Do("show");
        return Output.Substring(from);
    }

    public static GameObject[] All(string name) => Engine.objects.Where(g => g.name == name).ToArray();
    public static GameObject One(string name) => All(name).Single();

    public static object Animated(GameObject character, string parameter) =>
        character.transform.GetComponentInChildren<Animator>().values.TryGetValue(parameter, out var v) ? v : null;

    public static bool Dead(GameObject character) => Equals(true, Animated(character, "Dead"));

    public static double Yaw()
    {
        var f = Camera.main.transform.forward;
        return Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
    }
}
