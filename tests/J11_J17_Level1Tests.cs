/*
 * Plays scripted events of the first level and checks their frame timing. It covers what a fresh
 * entry resets and a checkpoint keeps for a restart, and the 1350-frame intro lock with its skip.
 * It also covers doors driven by valves, switches and a slam trigger, plus lights, the ceiling
 * fall, music and speakers, the water valve and the electrical fire. Doors are read through their
 * rotation quaternion rather than through Euler angles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J11_J17_Level1Tests
{
    /// <summary>
    /// For a turn about the y axis alone, the y component is the sine of half the angle. So 0 is
    /// closed, about 0.707 is a quarter turn, and -0.8 is about 106 degrees the other way.
    /// </summary>
    static float HingeY => Play.Find("DoorHinge").transform.rotation.y;

    [Fact]
    public void J11_fresh_entry_resets_then_a_checkpoint_keeps_lights_and_door_for_a_restart()
    {
        // The setup stores 1Door and Fuel before the level starts, and a fresh entry must reset
        // them to 0 and 1 and set PlayerY to 1.
        var p = Play.Level1(_ => { PlayerPrefs.SetInt("1Door", 1); PlayerPrefs.SetInt("Fuel", 3); });
        Assert.Equal(0, PlayerPrefs.GetInt("1Door"));
        Assert.Equal(1, PlayerPrefs.GetInt("Fuel"));
        Assert.Equal(1, PlayerPrefs.GetFloat("PlayerY"));
        // With the lights off and the door marked broken, the checkpoint at x 2, z 2 saves both as
        // 1Lights and 1Door. Restarting from the pause menu then restores that position.
        Engine.Enter(p, Play.Find("LightOff"));
        p.GetComponent<BullRush>().doorBreaking = true;
        p.transform.position = new Vector3(2, 1, 2);
        Play.Press("f");
        Play.Frames(30);
        Play.Look("Checkpoint");
        Play.Press("e");
        Assert.Equal(1, PlayerPrefs.GetInt("1Lights"));
        Assert.Equal(1, PlayerPrefs.GetInt("1Door"));
        Play.Press("escape");
        Play.Press("down");
        Play.Press("return");
        Play.Frames(1);
        p = Play.Player;
        Assert.Equal(2, p.transform.position.x);
        Assert.Equal(2, p.transform.position.z);
        Assert.Equal(1350, p.GetComponent<openCamera>().count); // 1349, then this frame's step
        // Seventy frames after the restart the room light stays off and the door still has its
        // Rigidbody.
        Play.Frames(70);
        Assert.Equal(0, Play.Get<Light>("RoomLight1").intensity);
        Assert.NotNull(Play.Get<Rigidbody>("Door"));
    }

    [Fact]
    public void J12_the_intro_locks_control_for_1350_frames_and_space_skips_it()
    {
        Play.Start("Level1Real");
        var p = Play.Player;
        // At 1349 frames control is still locked and the black bar is under 200 high, and two
        // frames later control and mouse look are on.
        Play.Frames(1349);
        Assert.False(p.GetComponent<CharacterMotor>().canControl);
        Assert.Contains(Engine.LastGui, d => d.what == "blackLayer" && d.rect.height < 200);
        Play.Frames(2);
        Assert.True(p.GetComponent<CharacterMotor>().canControl);
        Assert.True(Camera.main.GetComponent<MouseLook>().enabled);
        // A hundred frames after the lock ends, the second hint is unlocked.
        Play.Frames(100);
        Assert.Equal(2, p.GetComponent<Level1Alerts>().unlockedAlerts);

        // Space during the intro ends it and gives control within two frames.
        Play.Start("Level1Real");
        Play.Frames(10);
        Play.Press("space");
        Play.Frames(2);
        Assert.True(Play.Player.GetComponent<CharacterMotor>().canControl);
    }

    [Fact]
    public void J13_the_valve_opens_the_door_closes_it_again_and_the_slam_trigger_shuts_it()
    {
        var p = Play.Level1();
        var door = Play.Get<Event_DoorControl>("DoorValve");
        // After one press the door is still closed at 0 after 178 frames and open at -0.8 after
        // 120 more. Later presses close and reopen it, and the slam trigger shuts it on the next
        // frame.
        Play.Look("DoorValve");
        Play.Press("e");
        Play.Frames(178);
        Assert.True(door.isClosed);
        Assert.Equal(0, HingeY);
        Play.Frames(120);
        Assert.False(door.isClosed);
        Assert.Equal(-0.8f, HingeY, 3);
        Play.Press("e");
        Play.Frames(330);
        Assert.True(door.isClosed);
        Assert.Equal(0, HingeY);
        Play.Press("e");
        Play.Frames(300);
        Assert.False(door.isClosed);
        Engine.Enter(p, Play.Find("Event_SlamDoor"));
        Play.Frames(1);
        Assert.True(door.isSlammed);
        Assert.Equal(0, HingeY);
    }

    [Fact]
    public void J14_switch_one_swings_its_lever_then_opens_and_closes_door_two_and_switch_two_door_three()
    {
        Play.Level1();
        var lever = Play.Find("Lever").transform;
        Play.Look("Switch01");
        Play.Press("e");
        // The lever stands near 80 degrees after 79 frames, and door two has made its quarter turn
        // 100 frames later. A second press closes the door and brings the lever back, which is
        // compared through DeltaAngle because 0 may read just under 360.
        Play.Frames(79);
        Assert.InRange(lever.eulerAngles.x, 79, 81);
        Play.Frames(100);
        Assert.InRange(Play.Find("DoorTwo").transform.rotation.y, 0.69f, 0.71f);
        Play.Press("e");
        Play.Frames(200);
        Assert.True(Play.Find("DoorTwo").transform.rotation.y <= 0);
        Assert.InRange(Mathf.DeltaAngle(0, lever.eulerAngles.x), -1, 1);
        // Switch two works door three the same way, with each press acting as one toggle.
        Play.Look("Switch02");
        Play.Press("e");
        Play.Frames(100);
        Assert.InRange(Play.Find("DoorThree").transform.rotation.y, 0.69f, 0.71f);
        Play.Press("e");
        Play.Frames(100);
        Assert.True(Play.Find("DoorThree").transform.rotation.y <= 0);
        Input.HoldAxis("3rd", -1, 10); // the pad trigger held: one press
        Play.Frames(100);
        Assert.InRange(Play.Find("DoorThree").transform.rotation.y, 0.69f, 0.71f);
    }

    [Fact]
    public void J15_lights_out_ceiling_fall_pipe_speakers_music_and_the_level_end()
    {
        Engine.Sounds.Clear();
        var p = Play.Level1();
        Play.Frames(60);
        // After 60 frames the first music clip has played exactly once. The Music object itself
        // entering the trigger starts the second clip and destroys the trigger.
        Assert.Single(Engine.Sounds, "Music: oneA (one shot)");
        Engine.Enter(Play.Find("Music"), Play.Find("musicTrigger"));
        Play.Frames(60);
        Assert.Null(Play.Find("musicTrigger"));
        Assert.Single(Engine.Sounds, "Music: oneB (one shot)");
        // The room light is out 61 frames after the light-off trigger. After 130 more frames the
        // red light is at 0.5 and the speaker light is still green, and after a further 190 frames
        // it is red.
        Engine.Enter(p, Play.Find("LightOff"));
        Play.Frames(61);
        Assert.Equal(0, Play.Get<Light>("RoomLight1").intensity);
        Play.Frames(130);
        Assert.Equal(0.5f, Play.Get<Light>("RedLight").intensity);
        Assert.Equal(Color.green.g, Play.Get<Light>("SpeakerLight").color.g);
        Play.Frames(190);
        Assert.Equal(1, Play.Get<Light>("SpeakerLight").color.r); // red
        Engine.Enter(p, Play.Find("CeilingFall"));
        // The ceiling pieces become bodies as soon as the trigger is entered, and 150 frames later
        // exactly two Dust clones exist.
        Assert.NotNull(Play.Get<Rigidbody>("CeilingPiece1"));
        Play.Frames(150);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Dust(Clone)"));
        Engine.Enter(p, Play.Find("PipeSpawn"));
        Assert.NotNull(Play.Find("PipeWater(Clone)"));
        Engine.Sounds.Clear();
        Engine.Enter(p, Play.Find("Speaker"));
        // The speaker voice starts between 59 and 61 frames after the speaker trigger, not on
        // entry.
        Play.Frames(59);
        Assert.DoesNotContain("Speaker: SpeakerVoice", Engine.Sounds);
        Play.Frames(2);
        Assert.Contains("Speaker: SpeakerVoice", Engine.Sounds);
        Play.ExitsTo("LevelTwo", "Level2A", 42);
    }

    [Fact]
    public void J16_the_water_valve_stops_and_drains_then_starts_and_fills()
    {
        Play.Level1();
        // The materials are taken once, so the opacities asserted later are read from the same
        // instances the valve changes.
        var level = Play.Get<Renderer>("WaterLevel1").material;
        var pool = Play.Get<Renderer>("WaterLevel1b").material;
        Play.Look("WaterValve");
        // Turning the valve off at once stops the emitter and its sound, zeroes the cold area's
        // heat change and sets the icicle state to 1. After 600 frames the spray is gone, the pool
        // is at -0.18 opacity or below, and the water's chill has eased to -0.025.
        Play.Press("e");
        Assert.False(Play.Get<ParticleEmitter>("WaterSource").emit);
        Assert.False(Play.Get<AudioSource>("WaterSource").isPlaying);
        Assert.Equal(0, Play.Get<HeatChange>("ColdArea").change);
        Assert.Equal(1, Play.Get<IcicleStab>("WaterLevel1").state);
        Play.Frames(600);
        Assert.Null(Play.Find("WaterSpray"));
        Assert.True(level.GetFloat("_Opacity") <= -0.18f);
        Assert.Equal(-0.025f, Play.Get<HeatChange>("WaterCold").change);
        // Turning the valve back on restores the emitter, the -2.5 cold change and icicle state 2.
        // After 620 frames both pools are at 0.18 or above and the chill is back to -0.15.
        Play.Press("e");
        Assert.True(Play.Get<ParticleEmitter>("WaterSource").emit);
        Assert.Equal(-2.5f, Play.Get<HeatChange>("ColdArea").change);
        Assert.Equal(2, Play.Get<IcicleStab>("WaterLevel1").state);
        Play.Frames(620);
        Assert.True(level.GetFloat("_Opacity") >= 0.18f);
        Assert.True(pool.GetFloat("_Opacity") >= 0.18f); // the second pool fills from its own level
        Assert.Equal(-0.15f, Play.Get<HeatChange>("WaterCold").change);

        Play.Press("e");
        Play.Frames(100);
        Play.Press("e"); // turned back on while the first pool drains
        Play.Frames(100);
        Assert.True(pool.GetFloat("_Opacity") >= 0.18f); // the stopped drain never reaches the second
        // With a second object named WaterValve, the press must leave the two valves in different
        // isFlowing states instead of acting on both by name.
        var twin = Scenes.Obj("WaterValve", new Vector3(50, 1.8f, 50)); // another valve of the same name
        Scenes.Box(twin, Vector3.one);
        Scenes.Audio(twin, "ValveTurn");
        var other = Scenes.Add<Event_WaterControl>(twin);
        Play.Look("WaterValve");
        Play.Press("e");
        Assert.True(other.isFlowing);
        Assert.False(Play.Get<Event_WaterControl>("WaterValve").isFlowing);
    }

    [Fact]
    public void J17_the_electrical_fire_sparks_and_flashes_then_burns_when_the_sound_ends()
    {
        var p = Play.Level1();
        // Two frames after entering, the sparks and the electricity sound run, and the flash light
        // flips each frame while the fire light stays off. After 120 frames the fire light is on,
        // the fire particles are active again, and the electricity sound loops.
        Engine.Enter(p, Play.Find("ElectricalFire"));
        Play.Frames(2);
        Assert.True(Play.Get<ParticleSystem>("Sparks").isPlaying);
        Assert.True(Play.Get<AudioSource>("Electricity").isPlaying);
        bool on = Play.Get<Light>("FlashLight").enabled;
        Play.Frames(1);
        Assert.NotEqual(on, Play.Get<Light>("FlashLight").enabled);
        Assert.False(Play.Get<Light>("FireLight").enabled);
        Play.Frames(120);
        Assert.True(Play.Get<Light>("FireLight").enabled);
        Assert.NotNull(Play.Find("FireParticles")); // active again
        Assert.True(Play.Get<AudioSource>("Electricity").loop);
        Assert.True(Play.Get<AudioSource>("Electricity").isPlaying);
    }
}
