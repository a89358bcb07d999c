/*
 * Plays through the second level on the shared game harness. Each test starts the scene with
 * chosen saved prefs, steps a set number of frames, and simulates key presses, looks and trigger
 * entries. It then checks component state, saved prefs and recorded sounds. Frame counts are the
 * timeline, so each assertion sits just before or just after a timed change. All tests are in the
 * "game" xUnit collection, so they never run in parallel against the one engine state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J18_J22_Level2Tests
{
    /// <summary>
    /// Plants a stale 2Chase of 1 in the setup callback, which the level's fresh-entry reset must
    /// clear (J18 checks this). One frame lets start-up code run before the player is returned.
    /// </summary>
    static GameObject Level2()
    {
        Play.Start("Level2A", _ => { PlayerPrefs.SetInt("Fuel", 1); PlayerPrefs.SetInt("2Chase", 1); });
        Play.Frames(1);
        return Play.Player;
    }

    [Fact]
    public void J18_fresh_entry_resets_and_a_checkpoint_keeps_catwalk_chase_and_water_for_a_restart()
    {
        var p = Level2();
        Assert.Equal("Level2A", PlayerPrefs.GetString("Level"));
        // The 2Chase value planted by Level2 has been zeroed, so the reset ran after the setup
        // callback.
        Assert.Equal(0, PlayerPrefs.GetInt("2Chase"));
        Assert.Equal(0.18f, Play.Get<Renderer>("WaterLevel2").material.GetFloat("_Opacity"));
        // Starts the catwalk fall and the chase, and flips the switch, so that all three flags
        // have something to save.
        Engine.Enter(p, Play.Find("CatwalkFall"));
        Engine.Enter(p, Play.Find("Chase01"));
        Play.Look("Switch01");
        Play.Press("e");
        // The f press and 30-frame wait come before every checkpoint use in these tests.
        Play.Press("f");
        Play.Frames(30);
        Play.Look("Checkpoint");
        Play.Press("e");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "2Catwalk", "2Chase", "2Water" }.Select(k => PlayerPrefs.GetInt(k)));
        // Escape, down and return pick the restart from the pause menu, and one frame later the
        // saved flags must have been restored.
        Play.Press("escape");
        Play.Press("down");
        Play.Press("return");
        Play.Frames(1);
        // A Rigidbody on the catwalk part shows the fall was restored as already happened.
        Assert.NotNull(Play.Get<Rigidbody>("CatwalkPart1"));
        Assert.Equal(0, Play.Get<Chase>("Chase01").state);
        Play.Frames(91); // the falling objects settle for 1.5 s first
        // After the 91-frame settle the chase moves from state 0 to 1.
        Assert.Equal(1, Play.Get<Chase>("Chase01").state);
        Assert.Equal(1, Play.Get<IcicleStab>("WaterLevel2").state);
    }

    [Fact]
    public void J19_the_switch_turns_the_valve_and_the_water_off_then_on()
    {
        Level2();
        var water = Play.Get<LevelTwoWater>("GameController");
        var wheel = Play.Find("ValveWheel").transform;
        Play.Look("Switch01");
        Play.Press("e");
        Play.Frames(1);
        // The first press sets state 1, which stops both emitters and zeroes the wall's cold
        // change.
        Assert.Equal(1, water.state);
        Assert.False(Play.Get<ParticleEmitter>("WaterWall1").emit);
        Assert.False(Play.Get<ParticleEmitter>("Fountain0").emit);
        Assert.Equal(0, Play.Get<HeatChange>("WallCold1").change);
        Play.Frames(80);
        // Over 80 frames the wheel swings to about 80 degrees.
        Assert.InRange(wheel.eulerAngles.x, 79, 81);
        Play.Press("e");
        Play.Frames(1);
        // The second press reverses everything: state 0, emitters back on, cold change back to -5.
        Assert.Equal(0, water.state);
        Assert.True(Play.Get<ParticleEmitter>("Fountain0").emit);
        Assert.True(Play.Get<ParticleEmitter>("WaterWall1").emit);
        Assert.Equal(-5, Play.Get<HeatChange>("WallCold1").change);
        Play.Frames(80);
        // DeltaAngle maps a reading near 360 to near 0, so the wheel's return passes on either
        // side of the wrap.
        Assert.InRange(Mathf.DeltaAngle(0, wheel.eulerAngles.x), -1, 1);
    }

    [Fact]
    public void J20_catwalk_falls_look_back_turns_the_player_bars_follow_h_and_level_3_follows()
    {
        var p = Level2();
        // Clears the log so that only the catwalk's own sounds are matched.
        Engine.Sounds.Clear();
        Engine.Enter(p, Play.Find("CatwalkFall"));
        Assert.Contains("CatwalkSound: CatwalkCreak", Engine.Sounds);
        Play.Frames(134);
        Assert.Contains("CatwalkSound: CatwalkSnap", Engine.Sounds);
        Assert.NotNull(Play.Get<Rigidbody>("CatwalkPart1"));
        // Gravity is raised to -18 for the fall and set back to -9.81 once the next 91 frames
        // pass, with the crash sound.
        Assert.Equal(-18, Physics.gravity.y);
        Play.Frames(91);
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.Contains("CatwalkSound: CatwalkCrash", Engine.Sounds);

        Engine.Enter(p, Play.Find("lookBackTrigger"));
        Play.Frames(1);
        // The look-back trigger takes control away within one frame. The turn reaches 90 degrees
        // at 200 frames and 180 degrees 400 frames later, when control returns.
        Assert.False(p.GetComponent<CharacterMotor>().canControl);
        Play.Frames(200);
        Assert.InRange(p.transform.eulerAngles.y, 89.9f, 90.1f);
        Play.Frames(400);
        Assert.InRange(p.transform.eulerAngles.y, 179.9f, 180.1f);
        Assert.True(p.GetComponent<CharacterMotor>().canControl);

        Play.Press("h");
        Play.Frames(30);
        // After h and 30 frames a black bar is drawn from the top of the screen, 135 high.
        Assert.Contains(Play.Drawn("blackLayer"), d => d.rect.y == 0 && d.rect.height == 135);
        Play.ExitsTo("Level 3", "Level3Real", 30);
    }

    [Fact]
    public void J21_the_chase_freezes_its_cubes_in_turn()
    {
        var p = Level2();
        var chase = Play.Get<Chase>("Chase01");
        Engine.Enter(p, Play.Find("Chase01"));
        Play.Frames(100);
        // Within 100 frames the first ice cube is half visible and its cold change is near -1.1.
        // Both are compared to two decimal places.
        Assert.Equal(0.5f, Play.Get<Renderer>("ChaseIce0").material.GetFloat("_MainAlpha"), 2);
        Assert.InRange(Play.Get<HeatChange>("ChaseCube0").change, -1.11f, -1.09f);
        Play.Frames(101);
        // 101 frames later that cube is fully frozen at -100 and the chase moves on to cube 1.
        Assert.Equal(-100, Play.Get<HeatChange>("ChaseCube0").change);
        Assert.Equal(1, chase.currentCube);
        Play.Frames(420);
        Assert.Equal(2, chase.state);
    }

    [Fact]
    public void J21_ice_cubes_icicles_stab_control_and_spikes()
    {
        var p = Level2();
        Engine.Enter(p, Play.Find("IceCubes"));
        // 31 frames after entry the sequence is running, the first icicle has fired and the dust
        // is at 500. The second icicle waits another 90 frames.
        Play.Frames(31);
        Assert.Equal(1, Play.Get<IceCubeSequence>("IceCubes").state);
        Assert.Equal(1, Play.Get<IcicleStab>("SequenceIcicle0").state);
        Assert.Equal(500, Play.Get<ParticleEmitter>("Dust").maxEmission);
        Assert.Equal(0, Play.Get<IcicleStab>("SequenceIcicle1").state);
        Play.Frames(90);
        Assert.Equal(1, Play.Get<IcicleStab>("SequenceIcicle1").state);
        Play.Frames(120);
        Assert.Equal(2, Play.Get<IceCubeSequence>("IceCubes").state);

        Engine.Enter(p, Play.Find("StabTrigger"));
        Play.Frames(59);
        // The stab fires between frame 59 and frame 62 after entry.
        Assert.Equal(0, Play.Get<IcicleStab>("StabIcicle").state);
        Play.Frames(3);
        Assert.Equal(1, Play.Get<IcicleStab>("StabIcicle").state);
        Play.Frames(100);
        Assert.Equal(1, Play.Find("StabIcicle").transform.position.y, 3); // dropped 3 units
        Play.Press("p");
        Play.Frames(50);
        Assert.Equal(4, Play.Find("StabIcicle").transform.position.y, 3); // back up
        Engine.Sounds.Clear();
        Play.Press("q"); // stabs again from the top, with its sound
        Play.Frames(1);
        // One frame after q the icicle is still near the top at 4, so a repeat stab starts from
        // the top and not from where it stopped.
        Assert.InRange(Play.Find("StabIcicle").transform.position.y, 3.9f, 4);
        Play.Frames(100);
        Assert.Equal(1, Play.Find("StabIcicle").transform.position.y, 3);
        Assert.Contains("StabIcicle: IcicleCrack", Engine.Sounds);

        Engine.Enter(p, Play.Find("SpikeTrap"));
        Play.Frames(1);
        Assert.Equal(1, Play.Get<IcicleStab>("Spike").state);
        // The spike gets a MeshCollider and its trap trigger is destroyed, so it can fire only
        // once.
        Assert.NotNull(Play.Get<MeshCollider>("Spike"));
        Assert.Null(Play.Find("SpikeTrap"));
    }

    [Fact]
    public void J22_pulsing_water_flows_tapers_stops_trembles_and_flows_again()
    {
        Level2();
        var source = Play.Get<ParticleEmitter>("PulseSource1");
        var cold = Play.Get<HeatChange>("PulseCold");
        var pulsing = Play.Find("PulsingWater").transform;
        // At 100 frames the pulse is tapering: it still emits, but below 50, and the cold change
        // is between -1 and 0.
        Play.Frames(100);
        Assert.True(source.emit);
        Assert.True(source.maxEmission < 50);
        Assert.InRange(cold.change, -0.99f, -0.01f);
        Play.Frames(62);
        // By 162 frames the flow has stopped with no cold. By 202 the pulsing water's rotation has
        // moved off identity.
        Assert.False(source.emit);
        Assert.Equal(0, cold.change);
        Play.Frames(40);
        Assert.NotEqual(Quaternion.identity.x, pulsing.rotation.x);
        Play.Frames(100);
        // 100 frames later it flows again at the full 50 with a cold change of -1.
        Assert.True(source.emit);
        Assert.Equal(50, source.maxEmission);
        Assert.Equal(-1, cold.change);
    }
}
