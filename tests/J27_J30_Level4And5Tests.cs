/*
 * Plays through the fourth level and the credits level. Level4 plants Fuel and a stale 4Gift. Turn
 * looks at a valve and presses e. WaterY reads the water height: -33 after one valve and -46 after
 * two. The tests check valve locking, checkpoint restore, the lowering cutscene and its skip, the
 * closing shake, and the credits fading into the title.
 */
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J27_J30_Level4And5Tests
{
    static GameObject Level4()
    {
        Play.Start("Level4RealNoSeriouslyThisOneIsIt", _ => { PlayerPrefs.SetInt("Fuel", 1); PlayerPrefs.SetInt("4Gift", 1); });
        Play.Frames(1);
        return Play.Player;
    }

    static void Turn(string valve)
    {
        Play.Look(valve);
        Play.Press("e");
    }

    static float WaterY => Play.Find("Level4Water").transform.position.y;

    [Fact]
    public void J27_fresh_entry_resets_and_saved_valves_stay_used_with_the_water_26_lower_after_a_restart()
    {
        var p = Level4();
        // A fresh entry zeroes the 4Gift value planted by Level4.
        Assert.Equal(0, PlayerPrefs.GetInt("4Gift"));
        Turn("Valve1");
        // Each valve gets 320 frames to finish lowering before the next step.
        Play.Frames(320);
        Turn("Valve3");
        Play.Frames(320);
        Assert.Equal(-46, WaterY, 2);
        Play.Press("f");
        Play.Frames(30);
        Play.Look("Checkpoint");
        Play.Press("e");
        // The checkpoint saves 4Restaurant as 1, 4Candy as 0 and 4Gift as 1.
        Assert.Equal(new[] { 1, 0, 1 }, new[] { "4Restaurant", "4Candy", "4Gift" }.Select(k => PlayerPrefs.GetInt(k)));
        Play.Press("escape");
        Play.Press("down");
        Play.Press("return");
        Play.Frames(1);
        Assert.Equal(45, Play.Player.transform.eulerAngles.y, 2); // facing the checkpoint, as when it was lit
        // The restart restores two used valves.
        Assert.Equal(2, Play.Get<WaterLevel>("GameController").numValves);
        var debris = Play.Find("Debris0").transform.position.y;
        // Within 210 frames the water is back at -46 and the debris has sunk more than 20 units.
        Play.Frames(210);
        Assert.Equal(-46, WaterY, 2);
        Assert.True(Play.Find("Debris0").transform.position.y < debris - 20);
        // Turning a saved valve again does not lower anything, and the water stays at -46.
        Turn("Valve1");
        Play.Frames(50);
        Assert.False(Play.Get<WaterLevel>("GameController").lower);
        Assert.Equal(-46, WaterY, 2);
    }

    [Fact]
    public void J28_a_valve_turns_once_locking_control_and_lowers_water_and_debris_13_units()
    {
        var p = Level4();
        var valve = Play.Find("Valve1").transform;
        var debris = Play.Find("Debris0").transform.position.y;
        Turn("Valve1");
        Play.Frames(20);
        // 20 frames after the turn, control is locked.
        Assert.False(p.GetComponent<CharacterMotor>().canControl);
        Play.Frames(20);
        // By 40 frames the valve has turned to about -40 degrees and is marked on.
        Assert.InRange(Mathf.DeltaAngle(0, valve.eulerAngles.y), -41, -39);
        Assert.True(Play.Get<ValveTurner>("Valve1").onOff);
        Play.Frames(100);
        // Mid-lowering the water lies strictly between -33 and -20. By 300 frames it rests at -33.
        Assert.InRange(WaterY, -33 + 0.1f, -20 - 0.1f);
        Play.Frames(200);
        Assert.Equal(-33, WaterY, 2);
        Assert.InRange(Play.Find("Debris0").transform.position.y, debris - 13.6f, debris - 12.4f); // 13 down, give or take its bob
        // A second turn leaves the valve at -40 degrees, so a valve turns only once.
        Turn("Valve1");
        Play.Frames(60);
        Assert.InRange(Mathf.DeltaAngle(0, valve.eulerAngles.y), -41, -39);
        // No water overlay is drawn while the player is above the surface. At y -40, below the -33
        // surface, the overlay appears at alpha 0.3.
        Assert.Empty(Play.Drawn("waterTexture"));
        p.transform.position = new Vector3(0, -40, 0);
        Play.Frames(1);
        Assert.Contains(Play.Drawn("waterTexture"), d => d.alpha == 0.3f);
    }

    [Fact]
    public void J29_each_lowering_plays_the_cutscene_which_space_ends_then_the_end_shake_and_level_5()
    {
        var p = Level4();
        var cutscene = p.GetComponent<EndOfLevelCutscene>();
        Turn("Valve2");
        Play.Frames(45);
        // The cutscene reaches camPos 1 at 45 frames and camPos 2 at 70 frames, with the cutscene
        // camera as main and a partial black bar.
        Assert.Equal(1, cutscene.camPos);
        Play.Frames(25);
        Assert.Equal(2, cutscene.camPos);
        Assert.Equal("CutsceneCamera", Camera.main.name);
        Assert.Contains(Play.Drawn("blackLayer"), d => d.rect.y == 0 && d.rect.height > 0 && d.rect.height < 1080);
        var cam = Play.Find("CutsceneCamera").transform.position;
        Play.Frames(10);
        // The cutscene camera moves within 10 frames.
        Assert.NotEqual(cam, Play.Find("CutsceneCamera").transform.position);
        Play.Press("f");
        Assert.False(Play.Get<Animation>("Lighter").IsPlaying("LighterStrike")); // the lighter is put away
        // The player is moved away so the check after space can show the position being reset to x
        // 0.
        p.transform.position = new Vector3(9, 1, 9);
        Play.Press("space");
        Play.Frames(1);
        // Space ends the cutscene in one frame: camPos 3, the main camera back and control
        // returned.
        Assert.Equal(3, cutscene.camPos);
        Assert.Equal("Main Camera", Camera.main.name);
        Assert.Equal(0, p.transform.position.x);
        Assert.True(p.GetComponent<CharacterMotor>().canControl);
        Play.Frames(25);
        // 25 frames later camPos is 4 and f strikes the lighter again.
        Assert.Equal(4, cutscene.camPos);
        Play.Press("f");
        Assert.True(Play.Get<Animation>("Lighter").IsPlaying("LighterStrike"));

        var hall = Play.Find("Hall").transform;
        Engine.Enter(p, Play.Find("EndShakeTrigger"));
        // The trigger is entered twice, and the hall still reads exactly 0.02 after 31 frames.
        Engine.Enter(p, Play.Find("EndShakeTrigger"));
        Play.Frames(31);
        Assert.Equal(0.02f, hall.localRotation.x, 2);
        Play.ExitsTo("Level 5", "Level 5", 50);
    }

    [Fact]
    public void J30_credits_fade_in_panel_by_panel_out_together_then_black_and_the_title()
    {
        Play.Start("Level 5", _ => PlayerPrefs.SetFloat("HeatLevel", 20));
        Play.Frames(1);
        var p = Play.Player;
        // The saved HeatLevel of 20 reaches the player, and the level stores the player's current
        // height as PlayerY.
        Assert.Equal(20, p.GetComponent<HeatManagement>().heatLevel, 1);
        Assert.Equal(p.transform.position.y, PlayerPrefs.GetFloat("PlayerY"));
        // The white layer starts near opaque and is fully clear by 60 frames.
        Assert.Contains(Play.Drawn("whiteLayer"), d => d.alpha > 0.9f);
        Play.Frames(60);
        Assert.DoesNotContain(Play.Drawn("whiteLayer"), d => d.alpha > 0);
        Engine.Enter(p, Play.Find("WhiteFade"));
        Play.Frames(101);
        // 101 frames after WhiteFade the artists panel is full while the programmers panel has
        // barely begun. The producers panel is full 400 frames later.
        Assert.Contains(Play.Drawn("artists"), d => d.alpha >= 0.99f);
        Assert.Contains(Play.Drawn("programmers"), d => d.alpha < 0.05f);
        Play.Frames(400);
        Assert.Contains(Play.Drawn("producers"), d => d.alpha >= 0.99f);
        Play.Frames(50);
        // 50 frames on, all five panels are below 0.6 together.
        Assert.All(new[] { "artists", "programmers", "gameDesign", "audioCredits", "producers" },
            n => Assert.Contains(Play.Drawn(n), d => d.alpha < 0.6f));
        Play.Frames(150);
        Assert.Contains(Play.Drawn("blackLayer"), d => d.alpha > 0.5f);
        Play.Frames(150);
        // The black layer passes half alpha 150 frames later, and 150 frames after that the title
        // level is loaded.
        Assert.Equal("newTitleNew", Engine.LoadedLevel);

        // With Died set, the restart uses the saved PlayerRotY of 250 for facing.
        Play.Start("Level 5", _ => { PlayerPrefs.SetInt("Died", 1); PlayerPrefs.SetFloat("PlayerRotY", 250); });
        Play.Frames(1);
        Assert.Equal(250, Play.Player.transform.eulerAngles.y, 2); // a restart faces as saved
    }
}
