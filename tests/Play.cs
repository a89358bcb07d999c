using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Drives the example's scenes for a test: a fresh prefs file, the scene loaded, frames run.</summary>
public static class Play
{
    public static void Start(string scene, Action<string> prefs = null)
    {
        PlayerPrefs.UseFile(Path.Combine(Path.GetTempPath(), $"test-{Guid.NewGuid():N}.prefs"));
        prefs?.Invoke(scene);
        Time.timeScale = 1;
        Engine.Log.Clear();
        Scenes.Register();
        Engine.Load(scene);
    }

    /// <summary>Level 1 with its intro skipped (Space), the player in control.</summary>
    public static GameObject Level1(Action<string> prefs = null)
    {
        Start("Level1Real", prefs);
        Press("space");
        Frames(2);
        return Player;
    }

    /// <summary>Runs frames; a script exception (logged, as Unity does) fails the test.</summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step();
        var fault = Engine.Log.FirstOrDefault(l => l.Contains("Exception:"));
        if (fault != null) throw new Xunit.Sdk.XunitException(fault);
    }
    public static void Press(string key, int frames = 1) { Input.Hold(key, frames); Frames(frames); }
    /// <summary>Reaches a level's end trigger with the given heat: the next level loads and keeps that heat.</summary>
    public static void ExitsTo(string trigger, string level, float heat, int frames = 52)
    {
        Player.GetComponent<HeatManagement>().heatLevel = heat;
        Engine.Enter(Player, Find(trigger));
        Frames(frames);
        Xunit.Assert.Equal(level, Engine.LoadedLevel);
        Frames(1);
        Xunit.Assert.Equal(heat, Player.GetComponent<HeatManagement>().heatLevel, 1);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    public static IEnumerable<GuiDraw> Drawn(string what) => Engine.LastGui.Where(d => d.what == what);
    /// <summary>Turns to face the object and lets a frame pass, so every RayCaster sees it.</summary>
    public static void Look(string name) { Scenes.Look(GameObject.Find(name)); Frames(1); }
}
