// Starts the game on the Unity stand-in at its first scene, "Loading", and plays the engine's part:
// it turns typed commands, one a line until the input ends, into the player's clicks and keys.
// `--mobile` makes the stand-in report a mobile platform.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Position of the last "touch" command, kept between commands so the next touch can report how
    /// far the finger moved.
    /// </summary>
    static Vector2 finger;

    public static void Main(string[] args)
    {
        Application.isMobilePlatform = args.Contains("--mobile");
        Scenes.Register();
        Engine.Open("Loading");
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Run(string line)
    {
        // Splits off the command word: for "mouse 0.5 0.2 held", words[0] is "mouse", rest is "0.5
        // 0.2 held" and a becomes ["0.5", "0.2", "held"], with repeated spaces dropped.
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        var a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "": break;
                // A count that is not a whole number throws here and lands in the catch below; a
                // count of zero or less runs no frame.
                case "frames": for (int i = int.Parse(rest); i > 0; i--) Engine.Frame(); break;
                case "press": Press(rest); break;
                // The key name is matched without regard to case, so "key escape" gives
                // KeyCode.Escape. Engine.Frame calls Input.Clear at the end of every frame.
                case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(rest, true)); break;
                case "click": Input.mouseDown = true; break;
                case "mouse":
                    Input.mouseX = Number(a[0]);
                    Input.mouseY = Number(a[1]);
                    Input.mouseHeld = a.Length > 2 && a[2] == "held";
                    break;
                case "tilt": Input.acceleration = new Vector3(Number(a[0]), Number(a[1]), 0); break;
                case "touch":
                    var phase = Enum.Parse<TouchPhase>(a[0], true);
                    var at = new Vector2(Number(a[1]), Number(a[2]));
                    // A Began touch has no movement; any other phase is measured from the previous
                    // touch, so "touch began 100 100" then "touch moved 130 90" gives a delta of
                    // (30, -10).
                    var moved = phase == TouchPhase.Began ? new Vector2() : new Vector2(at.x - finger.x, at.y - finger.y);
                    Input.touches = new[] { new Touch { phase = phase, position = at, deltaPosition = moved } };
                    finger = at;
                    break;
                case "load": Engine.Open(rest); break;
                case "promo":
                    Save(a);
                    var camera = GameObject.Find("Main Camera");
                    // GameObject.Find only sees active objects, so with no active "Main Camera"
                    // the pairs are still saved but no script is told.
                    if (camera) camera.transform.SendMessage("OnPromoSucess");
                    break;
                case "show": Show(rest); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) { Console.WriteLine("error: " + e.Message); }
    }

    /// <summary>Writes "KEY=VALUE" pairs into PlayerPrefs: whole numbers as ints, the rest as strings.</summary>
    public static void Save(string[] pairs)
    {
        // Splitting at the first '=' only keeps later '=' inside the value: "name=a=b" stores the
        // string "a=b" under "name", "coins=500" stores the int 500, and a pair with no '=' throws
        // at pair[1].
        foreach (var pair in pairs.Select(p => p.Split('=', 2)))
            if (int.TryParse(pair[1], out int number)) PlayerPrefs.SetInt(pair[0], number);
            else PlayerPrefs.SetString(pair[0], pair[1]);
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// View coordinates run from 0 to 1 inclusive on both axes. A button at its hidden place one
    /// unit to the left, such as x -0.5, fails this test, so it is neither listed nor pressable.
    /// </summary>
    static bool InView(Vector3 p) => p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
    static bool OnScreen(Behaviour b) => b.enabled && InView(b.transform.position);

    /// <summary>Clicks the on-screen button of that name; whatever lies on top of it takes the click.</summary>
    static void Press(string name)
    {
        // FindObjectsOfType returns textures in creation order, and a later-created texture is
        // taken as the one drawn on top.
        var shown = Object.FindObjectsOfType<GUITexture>().Where(OnScreen).ToList();
        // Only textures with a registered click count. If two on-screen buttons share the name,
        // the later-created one is pressed.
        var button = shown.LastOrDefault(t => t.name == name && Scenes.clicks.ContainsKey(t));
        if (button == null)
        {
            Console.WriteLine("no button " + name + " on screen");
            return;
        }
        // Any shown texture at the same point that was created after the button covers it. A
        // level's LOCK picture sits exactly on its button, so while the lock shows, this prints
        // "LOCK 1 is over LEVEL 1" instead of clicking.
        var top = shown.Last(t => Vector3.Distance(t.transform.position, button.transform.position) < .001f);
        if (top != button) Console.WriteLine(top.name + " is over " + name);
        else Scenes.clicks[button]();
    }

    static void Show(string name)
    {
        if (name != "")
        {
            // Names are matched in Engine.objects, which also holds inactive objects and assets,
            // so this finds what is hidden too.
            foreach (var g in Engine.objects.Where(g => g.name == name))
            {
                var animator = g.transform.GetComponentInChildren<Animator>();
                Console.WriteLine(name + ": at " + g.transform.position + (g.activeInHierarchy ? ", active" : ", inactive") +
                    (animator ? ", " + string.Join(", ", animator.values.Select(v => v.Key + "=" + v.Value)) : ""));
            }
            return;
        }
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (var t in Object.FindObjectsOfType<GUITexture>().Where(OnScreen))
            Console.WriteLine("[" + t.name + "]" + (t.texture && t.texture.name != t.name.ToLower() ? " " + t.texture.name : ""));
        foreach (var t in Object.FindObjectsOfType<GUIText>().Where(t => OnScreen(t) && t.text != ""))
            Console.WriteLine(t.name + ": " + t.text.Trim().Replace("\n", " / "));
        // UI Text is listed whenever it is enabled, without the view test, because its positions
        // are not view fractions: the Loading scene puts one at 400, 140.
        foreach (var t in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine(t.name + ": " + t.text);
        var camera = Camera.main;
        if (camera)
        {
            // Yaw and pitch come from the forward vector: (0, 0, 1) gives yaw 0 and pitch 0, while
            // (1, 0, 0) gives yaw 90. Asin needs forward to be of unit length.
            var f = camera.transform.forward;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera: yaw {0:F1}, pitch {1:F1}, field of view {2:F1}",
                Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, Math.Asin(f.y) * Mathf.Rad2Deg, camera.fieldOfView));
        }
    }
}
