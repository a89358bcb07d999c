/*
 * Plays through the third level. Level3 plants Fuel, a stale 3Chase and a chosen HeatLevel before
 * start. ChaseState reads the chaseState property of Level3Triggers by a late-bound lookup through
 * Boo's RuntimeServices. The cutscene test polls that phase value one frame at a time up to a cap,
 * so it waits on phases rather than exact frame counts. The other tests cover checkpoint restore,
 * the skip key, rising icicles and the teleports.
 */
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J23_J26_Level3Tests
{
    /// <summary>
    /// The heat argument, 40 by default, is saved as HeatLevel and must show up in the player's
    /// HeatManagement on entry.
    /// </summary>
    static GameObject Level3(float heat = 40)
    {
        Play.Start("Level3Real", _ => { PlayerPrefs.SetInt("Fuel", 1); PlayerPrefs.SetInt("3Chase", 1); PlayerPrefs.SetFloat("HeatLevel", heat); });
        Play.Frames(1);
        return Play.Player;
    }

    /// <summary>
    /// The boxed property value is cast to int. The polling loops depend on its phases rising from
    /// 1 towards 6.
    /// </summary>
    static int ChaseState => (int)RuntimeServices.GetProperty(Play.Player.GetComponent<Level3Triggers>(), "chaseState");

    [Fact]
    public void J23_fresh_entry_takes_the_heat_and_a_checkpoint_keeps_rise_valve_and_chase_for_a_restart()
    {
        var p = Level3(40);
        Assert.Equal(40, p.GetComponent<HeatManagement>().heatLevel, 1);
        // A fresh entry zeroes the 3Chase value planted by Level3.
        Assert.Equal(0, PlayerPrefs.GetInt("3Chase"));
        Assert.Equal("Level3Real", PlayerPrefs.GetString("Level"));
        // Sets waterRise directly, without the cutscene trigger, so that 3WaterLevel is 1 when the
        // checkpoint saves.
        p.GetComponent<Level3Triggers>().waterRise = true;
        Engine.Enter(p, Play.Find("Chase01"));
        Play.Frames(61);
        Play.Look("WaterValve");
        Play.Press("e");
        // Moves the player to x 3 before saving, and after the restart the player must still be at
        // x 3.
        p.transform.position = new Vector3(3, 1, 3);
        Play.Press("f");
        Play.Frames(30);
        Play.Look("Checkpoint");
        Play.Press("e");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "3WaterLevel", "3Water", "3Chase" }.Select(k => PlayerPrefs.GetInt(k)));
        Play.Press("escape");
        Play.Press("down");
        Play.Press("return");
        Play.Frames(1);
        var t = Play.Player.GetComponent<Level3Triggers>();
        Assert.True(t.waterRise && t.doOnce);
        Assert.True(Play.Get<ParticleEmitter>("Fountain3").emit);
        Assert.Equal(1, Play.Get<Level3Chase>("Chase01").state);
        // isFlowing is false after the valve press, which maps to the saved 3Water value of 1.
        Assert.Equal(1, Play.Get<Event_WaterControl>("WaterValve").isFlowing ? 0 : 1);
        var facing = Play.Player.transform.eulerAngles.y;
        var water = Play.Find("Level3Water").transform.position.y;
        Play.Frames(200); // the restored pose stays the player's: no cutscene replays
        Assert.Equal(facing, Play.Player.transform.eulerAngles.y, 1);
        Assert.True(Play.Player.GetComponent<CharacterMotor>().canControl);
        Assert.Equal(3, Play.Player.transform.position.x, 3);
        // The water keeps rising after the restart.
        Assert.True(Play.Find("Level3Water").transform.position.y > water);
    }

    [Fact]
    public void J24_the_water_rise_cutscene_walks_looks_up_and_down_raises_the_water_and_gives_control_back()
    {
        var p = Level3();
        var water = Play.Find("Level3Water").transform;
        Engine.Enter(p, Play.Find("WaterRiseTrigger"));
        // Two frames after entry control is gone, the waterfall emits and the snow has stopped.
        Play.Frames(2);
        Assert.False(p.GetComponent<CharacterMotor>().canControl);
        Assert.True(Play.Get<ParticleEmitter>("Waterfall1").emit);
        Assert.False(Play.Get<ParticleSystem>("Level3Snow").enableEmission);
        Play.Frames(60);
        Assert.Equal(1, ChaseState);
        Play.Frames(200);
        Assert.InRange(p.transform.eulerAngles.y, 84.9f, 85.1f);
        // Each wait is capped, here at 3000 frames, so a stalled phase fails the next assertion
        // instead of hanging the test.
        for (int i = 0; i < 3000 && ChaseState < 3; i++) Play.Frames(1);
        // At phase 3 the walk has ended at x 104 and z of -84 or less.
        Assert.Equal(104, p.transform.position.x, 1);
        Assert.True(p.transform.position.z <= -84);
        for (int i = 0; i < 600 && ChaseState < 4; i++) Play.Frames(1);
        Assert.InRange(Mathf.DeltaAngle(0, p.transform.eulerAngles.x), -81, -79); // looked up
        for (int i = 0; i < 2000 && ChaseState < 6; i++) Play.Frames(1);
        // By phase 6 the water is above 3. Control returns two frames later, and 200 frames after
        // that the water settles at 5.
        Assert.True(water.position.y > 3);
        Play.Frames(2);
        Assert.True(p.GetComponent<CharacterMotor>().canControl);
        Play.Frames(200);
        Assert.Equal(5, water.position.y, 2); // risen 45 units
        // No full-alpha bar from the top of the screen drawn by Level3Triggers may remain once the
        // cutscene ends.
        Assert.DoesNotContain(Engine.LastGui, d => d.owner == "Level3Triggers" && d.rect.y == 0 && d.rect.height > 0 && d.alpha == 1);
    }

    [Fact]
    public void C_gives_control_back_and_level_4_saves_the_heat_and_fades_out()
    {
        var p = Level3();
        Engine.Enter(p, Play.Find("WaterRiseTrigger"));
        Play.Frames(70);
        Assert.False(p.GetComponent<CharacterMotor>().canControl);
        // c restores control at once, with no frame stepped between the press and the check.
        Play.Press("c");
        Assert.True(p.GetComponent<CharacterMotor>().canControl);
        Play.ExitsTo("Level 4", "Level4RealNoSeriouslyThisOneIsIt", 33);
    }

    [Fact]
    public void J25_the_chase_raises_each_cubes_icicles_in_turn_and_the_trap_raises_every_tagged_icicle()
    {
        var p = Level3();
        var first = Play.Find("RisingIcicle00").transform;
        // The icicle starts 66 units below its resting height of 1.
        Assert.Equal(1 - 66, first.position.y, 3);
        Engine.Enter(p, Play.Find("Chase01"));
        Assert.Equal(500, Play.Get<ParticleEmitter>("Level3Dust").maxEmission);
        Play.Frames(62);
        // 62 frames in, the first cube's icicle rises while the second cube's still waits. 100
        // frames later the first is at 1 and the second has started.
        Assert.Equal(1, Play.Get<IcicleStabV2>("RisingIcicle00").state);
        Assert.Equal(0, Play.Get<IcicleStabV2>("RisingIcicle10").state);
        Play.Frames(100);
        Assert.Equal(1, first.position.y, 3);
        Assert.Equal(1, Play.Get<IcicleStabV2>("RisingIcicle10").state);

        Engine.Enter(p, Play.Find("IcicleTrap"));
        Play.Frames(62);
        Assert.Equal(1, Play.Get<IcicleStabV2>("TaggedIcicle0").state);
        // The trap raises the tagged icicle and destroys its own trigger.
        Assert.Null(Play.Find("IcicleTrap"));
        Play.Press("p");
        Play.Frames(50);
        Assert.Equal(1 - 66, first.position.y, 3); // back down
        Play.Press("q"); // rises again from the bottom
        Play.Frames(1);
        // After q the icicle is back near the bottom, within one unit of its start.
        Assert.InRange(first.position.y, 1 - 66, 1 - 65);
    }

    [Fact]
    public void J26_teleports_store_a_fresh_entry_and_the_heat_and_load_their_level()
    {
        // Each teleport gets a fresh start of the level.
        foreach (var (name, level) in new[] { ("Teleport", "Level4RealNoSeriouslyThisOneIsIt"), ("Teleportto5", "Level 5") })
        {
            var p = Level3();
            PlayerPrefs.SetInt("Died", 1);
            // Heat 30 is set on the teleport object's own HeatManagement, and it is what the
            // player carries into the loaded level.
            Play.Get<HeatManagement>(name).heatLevel = 30;
            Engine.Enter(p, Play.Find(name));
            // Entering the teleport clears Died at once. The target level loads one frame later.
            Assert.Equal(0, PlayerPrefs.GetInt("Died"));
            Play.Frames(1);
            Assert.Equal(level, Engine.LoadedLevel);
            Play.Frames(1);
            Assert.Equal(30, Play.Player.GetComponent<HeatManagement>().heatLevel, 1);
        }
    }
}
