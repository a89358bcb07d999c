/*
 * Runs the example host. It picks a prefs file, registers the scene builders, loads the title
 * scene, then reads commands one line at a time from standard input and passes each to Run. It
 * stops at end of input, on the quit command, or once the game requests quit. Commands feed input
 * or drive the engine. Show prints a snapshot and then empties the sound and log buffers, so each
 * snapshot covers only what happened since the previous one.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: plays the engine's part. It registers the scene builders, loads the title
/// scene and runs the commands read from standard input (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // The prefs file is the first argument when one is given, otherwise game.prefs in the
        // working directory. It is set before any scene is registered or loaded.
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "game.prefs"));
        Scenes.Register();
        Engine.Load("newTitleNew");
        // The prompt appears only when a person is typing, so piped command scripts produce output
        // without prompts.
        bool interactive = !Console.IsInputRedirected;
        Console.WriteLine("Loaded newTitleNew. Commands: frames N, press KEY, hold KEY N, axis NAME V [N], click X Y, look NAME, enter NAME, exit NAME, load SCENE, show, quit");
        while (true)
        {
            if (interactive) Console.Write("> ");
            var line = Console.ReadLine();
            // End of input (ReadLine returns null) ends the program with exit code 0, the same as
            // quit.
            if (line == null) return 0;
            try
            {
                if (!Run(line.Trim())) return 0;
            }
            catch (Exception e)
            {
                // Any failing command, such as a bad number, an unknown object or a missing
                // player, is reported and the loop keeps reading, so one bad line does not end a
                // scripted run.
                Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
            }
            // Checked after every command, including one that threw, so a game that asks to quit
            // always ends the host.
            if (Engine.QuitRequested)
            {
                Console.WriteLine("Application.Quit: the game has ended.");
                return 0;
            }
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine, whatever its locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        // Removing empty entries makes repeated spaces harmless, and a blank line yields no words
        // and does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // rest rejoins the arguments with single spaces, so a name that contains a space, such as
        // "Main Camera", arrives whole.
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "frames":
                // A missing count throws IndexOutOfRangeException, which Main reports.
                int n = int.Parse(words[1]);
                // Stepping stops early once the game asks to quit, so "frames 1000" never runs
                // past the end.
                for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
                Console.WriteLine($"frame {Engine.FrameCount}, {Engine.LoadedLevel}");
                break;
            case "press": Input.Hold(rest); break;
            // The last word is the frame count and everything between is the key name: "hold left
            // shift 5" holds "left shift" for 5.
            case "hold": Input.Hold(string.Join(" ", words.Skip(1).SkipLast(1)), int.Parse(words[^1])); break;
            case "axis":
                // The name may hold a space ("Mouse X"): the value, and the frame count, come last.
                var t = words.Skip(1).ToArray();
                // "axis Mouse X 3 10" gives t = [Mouse, X, 3, 10]; t[^2] is "3", which parses, so
                // take is 2, the name is "Mouse X", the value 3 and the count 10. "axis Mouse X 3"
                // gives t[^2] = "X", so take is 1 and the count defaults to 1.
                bool counted = t.Length >= 3 && float.TryParse(t[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                int take = counted ? 2 : 1;
                Input.HoldAxis(string.Join(" ", t.SkipLast(take)), F(t[^take]), counted ? int.Parse(t[^1]) : 1);
                break;
            case "click": Input.Click(F(words[1]), F(words[2])); break;
            case "look":
                // GameObject.Find gives null when no object matches; that becomes an
                // ArgumentException for Main to print.
                Scenes.Look(GameObject.Find(rest) ?? throw new ArgumentException($"no object named {rest}"));
                break;
            // enter and exit also need a Player-tagged object, and Player throws when the scene
            // has none.
            case "enter": Engine.Enter(Player(), GameObject.Find(rest) ?? throw new ArgumentException($"no object named {rest}")); break;
            case "exit": Engine.Exit(Player(), GameObject.Find(rest) ?? throw new ArgumentException($"no object named {rest}")); break;
            case "load": Engine.Load(rest); break;
            case "show": Show(); break;
            case "quit": return false;
            default: Console.WriteLine($"unknown command: {words[0]}"); break;
        }
        return true;
    }

    static GameObject Player() => GameObject.FindGameObjectWithTag("Player") ?? throw new InvalidOperationException("no player in this scene");

    static void Show()
    {
        Console.WriteLine($"level: {Engine.LoadedLevel}, frame {Engine.FrameCount}, time {Time.time:F2}, timeScale {Time.timeScale}");
        // Prefs are sorted by key so that the output is stable from run to run.
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.OrderBy(kv => kv.Key).Select(kv => $"{kv.Key}={kv.Value}")));
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            var heat = player.GetComponent<HeatManagement>();
            // DeltaAngle turns Euler angles such as 350 into -10, so pitch and roll print as
            // signed values.
            var view = Camera.main.transform.localEulerAngles;
            Console.WriteLine($"player: heat {heat.heatLevel:F1} (rate {heat.tempState:F2}), fuel {PlayerPrefs.GetInt("Fuel")}, position {player.transform.position}, facing {player.transform.eulerAngles.y:F0}°, view pitch {Mathf.DeltaAngle(0, view.x):F0}° roll {Mathf.DeltaAngle(0, view.z):F0}°, looking at {player.GetComponent<RayCaster>().hit.collider?.name ?? "nothing"}");
        }
        Console.WriteLine("drawn last frame:");
        // Draws with alpha at or below 0.001 are left out as invisible.
        foreach (var d in Engine.LastGui.Where(d => d.alpha > 0.001f)) Console.WriteLine("  " + d);
        // Repeated sounds are collapsed: three "Footsteps" entries print as "Footsteps x3".
        Console.WriteLine("sounds: " + string.Join("; ", Engine.Sounds.GroupBy(x => x).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
        Console.WriteLine("log: " + string.Join(" | ", Engine.Log));
        // Both buffers are emptied only here, so each show reports just what has happened since
        // the last one.
        Engine.Sounds.Clear();
        Engine.Log.Clear();
    }
}
