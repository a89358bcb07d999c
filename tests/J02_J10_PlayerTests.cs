/*
 * Plays the first level through the Play, Input and Engine helpers to check the player's controls
 * and state. It covers walking and pushing, sprint stamina and breathing, heat with death and
 * checkpoint reload, and the lighter. It also covers carrying, the HUD and hints, pause, notes and
 * breaking the door. Each test starts a fresh level and advances whole frames, so timings are
 * asserted in frame counts. Sounds are read from Engine.Sounds entries of the form "source: clip",
 * which some tests clear first so that only later sounds count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J02_J10_PlayerTests
{
    /// <summary>
    /// Picks the player's AudioSource by its place in component order. The tests treat index 1 as
    /// the sprint breathing and index 2 as the teeth chatter.
    /// </summary>
    static AudioSource Breath(int i) => (AudioSource)Play.Player.GetComponents(typeof(AudioSource))[i];

    [Fact]
    public void J2_axes_walk_the_player_who_pushes_bodies_and_makes_footsteps()
    {
        var p = Play.Level1();
        Input.HoldAxis("Vertical", 1, 30);
        Play.Frames(30);
        Assert.InRange(p.transform.position.z, 3.3f, 3.6f); // walk speed 7 for about half a second
        Assert.True(Play.Get<AudioSource>("Footsteps").isPlaying);
        // The axis was held for 30 frames only, so one frame later the footsteps have stopped.
        Play.Frames(1);
        Assert.False(Play.Get<AudioSource>("Footsteps").isPlaying);
        // Entering the box stands for the controller touching it, and the push shows as a set
        // velocity rather than as a change of position.
        Engine.Enter(p, Play.Find("Box"));
        Assert.Equal(new Vector3(0, 0, -2), Play.Get<Rigidbody>("Box").velocity);
        // Moved to z 40 and with the log cleared, two frames of walking must play a clip from the
        // WoodSteps source, so the step sound depends on where the player stands.
        p.transform.position = new Vector3(0, 1, 40);
        Engine.Sounds.Clear();
        Input.HoldAxis("Vertical", 1, 2);
        Play.Frames(2);
        Assert.Contains(Engine.Sounds, s => s.StartsWith("WoodSteps: WoodStep"));
    }

    [Fact]
    public void Pushing_skips_a_body_below_and_a_kinematic_one()
    {
        var p = Play.Level1();
        var box = Play.Get<Rigidbody>("Box");
        var push = p.GetComponent<PushObjects>();
        // A hit whose move direction points straight down means a body under the feet, which must
        // not be pushed. The kinematic case below must also leave the velocity at zero.
        Engine.Send(p, "OnControllerColliderHit", new ControllerColliderHit(p.GetComponent<CharacterController>(), box.collider, new Vector3(0, -1, 0)));
        Assert.Equal(Vector3.zero, box.velocity);
        box.isKinematic = true;
        Engine.Enter(p, box.gameObject);
        Assert.Equal(Vector3.zero, box.velocity);
    }

    [Fact]
    public void J3_shift_sprints_until_stamina_runs_out_then_locks_until_a_quarter()
    {
        var p = Play.Level1();
        var sprint = p.GetComponent<Sprint>();
        var motor = p.GetComponent<CharacterMotor>();
        Input.Hold("left shift", 10);
        Play.Frames(10);
        // Ten held frames leave stamina at 39 to three decimals, while the field of view widens to
        // 65 and forward speed rises to 15.
        Assert.Equal(39, sprint.stamina, 3);
        Assert.Equal(65, Camera.main.fieldOfView);
        Assert.Equal(15, motor.movement.maxForwardSpeed);
        sprint.stamina = 20;
        Play.Frames(1);
        Assert.InRange(Breath(1).volume, 0.24f, 0.25f); // 1 - 1.5 x stamina/40 with stamina just over 20
        // Stamina of 0.05 runs out within the first held frame, so for the next 90 frames sprint
        // stays locked at walking speed 7 even with shift held.
        sprint.stamina = 0.05f;
        Input.Hold("left shift", 90);
        Play.Frames(90);
        Assert.Equal(7, motor.movement.maxForwardSpeed);
        // With stamina near 0 the formula gives almost 1, well above the 0.45 the volume is held
        // to.
        Assert.Equal(0.45f, Breath(1).volume, 3); // capped
        // Twenty more frames restore speed 15, once stamina has refilled past a quarter.
        Input.Hold("left shift", 20);
        Play.Frames(20);
        Assert.Equal(15, motor.movement.maxForwardSpeed);
    }

    [Fact]
    public void Teeth_chatter_only_below_the_stable_heat_capped()
    {
        var p = Play.Level1();
        var heat = p.GetComponent<HeatManagement>();
        heat.heatLevel = 20;
        Play.Frames(1);
        Assert.Equal(0.2f, Breath(2).volume, 3); // 1 - 2 x 20/50
        heat.heatLevel = 5;
        Play.Frames(1);
        // By 1 - 2 x 5/50 the volume would be 0.8, so the 0.45 asserted here is the cap. At 60 the
        // heat is above the stable level, and the chatter is silent.
        Assert.Equal(0.45f, Breath(2).volume, 3);
        heat.heatLevel = 60;
        Play.Frames(1);
        Assert.Equal(0, Breath(2).volume);
    }

    [Fact]
    public void J4_cold_cools_fire_warms_with_relief_and_death_reloads_the_checkpoint_with_its_fuel()
    {
        var p = Play.Level1();
        var heat = p.GetComponent<HeatManagement>();
        // After 240 frames in the cold zone heat is down to 45 and tempState is -5, and the ice
        // overlay is drawn.
        Engine.Enter(p, Play.Find("ColdZone"));
        Play.Frames(240);
        Assert.Equal(45, heat.heatLevel, 1);
        Assert.Equal(-5, heat.tempState);
        Assert.Contains(Engine.LastGui, d => d.what.StartsWith("iceScreen") && d.alpha > 0);
        Engine.Exit(p, Play.Find("ColdZone"));
        Engine.Enter(p, Play.Find("FireZone"));
        // The log is cleared on entering the fire, so the relief breathing heard after 31 frames
        // comes from warming.
        Engine.Sounds.Clear();
        Play.Frames(31);
        Assert.Contains("Player: ReliefBreathing", Engine.Sounds);
        Engine.Exit(p, Play.Find("FireZone"));
        Engine.Enter(p, Play.Find("ColdZone"));
        // With no fuel and heat at 1 the player dies within 13 frames of cold. Escape is then
        // ignored, and 121 frames later the level reloads with a new player and Fuel reset to 1.
        PlayerPrefs.SetInt("Fuel", 0);
        heat.heatLevel = 1;
        Play.Frames(13);
        Assert.True(heat.death);
        Assert.Equal(4, heat.state);
        Play.Press("escape");
        Assert.False(p.GetComponent<Pause>().pause);
        Play.Frames(121);
        // A count of 1349 is one frame before the 1350-frame intro lock ends, so the reload skips
        // the intro.
        Assert.NotSame(p, Play.Player);
        Assert.Equal(1, PlayerPrefs.GetInt("Fuel"));
        Assert.True(Play.Player.GetComponent<openCamera>().count >= 1349); // the checkpoint branch
    }

    [Fact]
    public void Heat_stays_within_0_and_100_and_zones_add_up()
    {
        var p = Play.Level1();
        var heat = p.GetComponent<HeatManagement>();
        // Both zones at once give a tempState of 5. With cold at -5, as the previous test shows,
        // the fire adds 10.
        Engine.Enter(p, Play.Find("FireZone"));
        Engine.Enter(p, Play.Find("ColdZone"));
        Play.Frames(1);
        Assert.Equal(5, heat.tempState);
        // Five frames of warming from 99.9 would pass 100, and the level is held at exactly 100.
        heat.heatLevel = 99.9f;
        Play.Frames(5);
        Assert.Equal(100, heat.heatLevel);
    }

    [Fact]
    public void J5_lighter_strikes_lights_kindling_with_fuel_and_is_put_down()
    {
        Play.Level1();
        var lighter = Play.Get<Lighter>("Lighter");
        // F starts the strike animation at once, but the lighter counts as lit, with flame light
        // and particles, only after 30 frames.
        Play.Press("f");
        Assert.True(Play.Get<Animation>("Lighter").IsPlaying("LighterStrike"));
        Play.Frames(30);
        Assert.True(lighter.lighter);
        Assert.True(Play.Get<Light>("FlameLight").enabled);
        Assert.True(Play.Get<ParticleSystem>("FlameParticles").enableEmission);
        Play.Look("Kindling");
        // Lighting the kindling takes Fuel from 1 to 0 and spawns a Fire clone, and a second e
        // with no fuel must not add another.
        Play.Press("e");
        Assert.Equal(0, PlayerPrefs.GetInt("Fuel"));
        Assert.NotNull(Play.Find("Fire(Clone)"));
        Play.Press("e");
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Fire(Clone)");
        // After 30 x 60 = 1800 frames the fire clone is gone, and a second f puts the lighter away
        // after 31 frames.
        Play.Frames(30 * 60);
        Assert.Null(Play.Find("Fire(Clone)"));
        Play.Press("f");
        Play.Frames(31);
        Assert.False(lighter.lighter);
        Assert.False(Play.Get<Light>("FlameLight").enabled);
    }

    [Fact]
    public void J5_lighting_a_checkpoint_saves_pose_heat_fuel_and_shows_the_notice()
    {
        var p = Play.Level1(_ => { });
        PlayerPrefs.SetInt("Fuel", 2);
        p.GetComponent<HeatManagement>().heatLevel = 30;
        Play.Press("f");
        Play.Frames(30);
        Play.Look("Checkpoint");
        // HeatLevel is set to 30 just before the press, so the 65 read afterwards is written by
        // the save and not carried over.
        PlayerPrefs.SetFloat("HeatLevel", 30);
        Play.Press("e");
        Assert.Equal(65, PlayerPrefs.GetFloat("HeatLevel"));
        // The saved heat is 65 although the player's heat is 30, and initialFuel becomes 1 out of
        // the 2 stored.
        Assert.Equal(1, p.GetComponent<HeatManagement>().initialFuel);
        Assert.Equal(p.transform.eulerAngles.y, PlayerPrefs.GetFloat("PlayerRotY"));
        // The used checkpoint loses its tag. Its save notice is past half alpha 60 frames on, and
        // the saved flag is cleared within 100 more.
        Assert.Equal("Untagged", Play.Find("Checkpoint").tag);
        Play.Frames(60);
        Assert.Contains(Play.Drawn("save"), d => d.alpha > 0.5f);
        Play.Frames(100);
        Assert.False(Play.Get<Lighter>("Lighter").saved);
    }

    [Fact]
    public void J6_look_and_carry_a_box_drop_it_with_e_or_by_walking_away_and_hold_a_weapon()
    {
        var p = Play.Level1();
        var ray = p.GetComponent<RayCaster>();
        Engine.Send(Play.Find("Box"), "OnTriggerEnter", p.collider); // walked through its trigger without taking it
        Engine.Send(Play.Find("Box"), "OnTriggerExit", p.collider);
        Play.Look("Box");
        Play.Frames(1);
        Assert.Equal("Box", ray.hit.collider.name);
        Play.Press("e");
        Play.Frames(1); // the next physics step takes the press
        Assert.True(ray.holdingBox);
        Play.Frames(120);
        // Unity's camera-to-world matrix looks down negative z, so this point is 4 units ahead of
        // the view and 0.5 below it. The carried box must settle within 0.5 of it.
        var carry = Camera.main.cameraToWorldMatrix.MultiplyPoint(new Vector3(0, -0.5f, -4));
        Assert.True((carry - Play.Find("Box").transform.position).magnitude < 0.5f);
        Play.Press("e");
        Play.Frames(1);
        Assert.False(ray.holdingBox);
        Play.Look("Box");
        Play.Frames(1);
        Play.Press("e");
        Play.Frames(1);
        Assert.True(ray.holdingBox);
        // Twenty units away from the held box, the carry breaks on the next frame.
        p.transform.position += new Vector3(0, 0, 20);
        Play.Frames(1);
        Assert.False(ray.holdingBox);

        // The pipe starts turned 180 degrees and the view 30 degrees to the side. Taken with
        // mouse0, the pipe is parented to the camera upright, with its yaw matching the view's 30
        // degrees.
        Play.Find("Pipe").transform.rotation = Quaternion.Euler(0, 180, 0);
        Camera.main.transform.localRotation = Quaternion.Euler(0, 30, 0); // a view not yet recentred
        Engine.Enter(p, Play.Find("Pipe"));
        Play.Press("mouse0");
        Play.Frames(1);
        Assert.Same(Camera.main.transform, Play.Find("Pipe").transform.parent);
        var held = Play.Find("Pipe").transform.localEulerAngles; // upright, turned as the view
        // DeltaAngle turns eulerAngles, which lie from 0 to 360, into a signed difference, so
        // 359.99 counts as 0 here.
        Assert.Equal(0, Mathf.DeltaAngle(0, held.x), 2);
        Assert.Equal(30, held.y, 2);
        Assert.Equal(0, Mathf.DeltaAngle(0, held.z), 2);
        // The PipeBody rigidbody is absent while the pipe is held and is back once mouse1 drops
        // and unparents it.
        Assert.Null(Play.Get<Rigidbody>("PipeBody"));
        Play.Press("mouse1");
        Assert.Null(Play.Find("Pipe").transform.parent);
        Assert.NotNull(Play.Get<Rigidbody>("PipeBody"));
    }

    [Fact]
    public void J7_hud_crosshair_after_the_intro_fuel_on_tab_and_a_queued_alert_runs_its_course()
    {
        var p = Play.Level1();
        // Right after Level1 no crosshair is drawn; 50 frames later the crosshair and the vignette
        // both are.
        Assert.Empty(Play.Drawn("crosshairs"));
        Play.Frames(50);
        Assert.Single(Play.Drawn("crosshairs"));
        Assert.Single(Play.Drawn("vignette"));
        // Tab shows the fuel icon at once, and it is gone 150 frames later.
        Play.Press("tab");
        Assert.Single(Play.Drawn("fuelIcon"));
        Play.Frames(150);
        Assert.Empty(Play.Drawn("fuelIcon"));

        var manager = p.GetComponent<AlertManager>();
        // Entering the hint trigger queues one alert, which is fully faded in after 65 frames.
        // Pressing f empties the queue and destroys the HintStrike object within 65 more frames.
        Engine.Enter(p, Play.Find("HintStrike"));
        Play.Frames(65);
        Assert.Single(manager.alertList);
        Assert.Equal(1, Play.Get<PlayerAlert>("HintStrike").fade);
        Play.Press("f");
        Play.Frames(65);
        Assert.Empty(manager.alertList);
        Assert.Null(Play.Find("HintStrike"));
    }

    [Fact]
    public void J7_level_hints_unlock_and_fade_in_turn()
    {
        var p = Play.Level1();
        var hints = p.GetComponent<Level1Alerts>();
        Play.Frames(50); // count 1400: the moving hint
        Assert.Equal(1, hints.unlockedAlerts);
        Play.Frames(70);
        Assert.Contains(Play.Drawn("mouse"), d => d.alpha > 0.5f);
        // Entering the lighter hint area unlocks the third alert at once, and 300 frames later the
        // alerts shown have reached index 2 or more.
        Engine.Enter(p, Play.Find("AlertLighter"));
        Assert.Equal(3, hints.unlockedAlerts);
        Play.Frames(300);
        Assert.True(hints.alertIndex >= 2);
    }

    [Fact]
    public void J8_pause_opens_on_escape_picks_by_keys_and_restarts_from_the_checkpoint()
    {
        var p = Play.Level1();
        var pause = p.GetComponent<Pause>();
        // Escape pauses by setting timeScale to 0 and disabling mouse look, and escape again
        // undoes both.
        Play.Press("escape");
        Assert.True(pause.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.False(p.GetComponent<MouseLook>().enabled);
        Play.Press("escape");
        Assert.False(pause.pause);
        Assert.Equal(1, Time.timeScale);
        Play.Press("escape");
        // In a fresh pause, down and then return pick restart, which builds a new player from the
        // checkpoint with time running again.
        Play.Press("down");
        Play.Press("return");
        Play.Frames(1);
        Assert.NotSame(p, Play.Player);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Player.GetComponent<openCamera>().count >= 1349);
    }

    [Fact]
    public void Pause_help_back_and_quit_to_the_title_and_function_keys_load_levels()
    {
        var p = Play.Level1();
        var pause = p.GetComponent<Pause>();
        Play.Press("escape");
        // Clicks are given in screen pixels. This one opens help, the next closes it, and the
        // third quits to the title with timeScale back at 1.
        Input.Click(900, 520);
        Play.Frames(1);
        Assert.True(pause.help);
        Input.Click(100, 950);
        Play.Frames(1);
        Assert.False(pause.help);
        Input.Click(900, 600);
        Play.Frames(2);
        Assert.Equal("newTitleNew", Engine.LoadedLevel);
        Assert.Equal(1, Time.timeScale);
        Play.Level1();
        // F2 loads Level2A, and no log line may report a level that couldn't be loaded.
        Play.Press("f2");
        Assert.Equal("Level2A", Engine.LoadedLevel);
        Assert.DoesNotContain(Engine.Log, l => l.Contains("couldn't be loaded")); // LevelJump's F2 too
    }

    [Fact]
    public void J9_e_on_a_note_stops_time_and_shows_its_page_until_e_again()
    {
        Play.Level1();
        Play.Look("Note");
        // E on the note freezes time and draws its page from Narrative_Event, and a second e
        // resumes time and removes every draw from that owner.
        Play.Press("e");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(Engine.LastGui, d => d.owner == "Narrative_Event" && d.what == "texture");
        Play.Press("e");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(Engine.LastGui, d => d.owner == "Narrative_Event");
    }

    [Fact]
    public void J10_sprinting_into_the_door_breaks_it_shakes_the_view_and_a_checkpoint_restores_it()
    {
        var p = Play.Level1();
        var rush = p.GetComponent<BullRush>();
        Engine.Enter(p, Play.Find("Door"));
        Assert.False(rush.doorBreaking); // walking does not break it
        // Shift and forward held together set bullRush within 2 frames, and only then does
        // touching the door break it.
        Input.Hold("left shift", 40);
        Input.HoldAxis("Vertical", 1, 40);
        Play.Frames(2);
        Assert.True(rush.bullRush);
        Engine.Enter(p, Play.Find("Door"));
        Assert.True(rush.doorBreaking);
        var y = Play.Find("Door").transform.position.y;
        Play.Frames(20);
        // Twenty frames into the break the camera has pitched away from level and the door has
        // dropped.
        Assert.NotEqual(0, Camera.main.transform.localRotation.x);
        Assert.True(Play.Find("Door").transform.position.y < y);
        Play.Frames(60);
        Assert.NotEqual(0, Camera.main.transform.localRotation.y); // not recentred while rushing
        // By frame 112, well after the 40 held frames, the rush is over and yaw is recentred.
        Play.Frames(30);
        Assert.Equal(0, Camera.main.transform.localRotation.y);
        var view = Camera.main.transform.localEulerAngles; // level again: no pitch or roll left
        Assert.Equal(0, Mathf.DeltaAngle(0, view.x), 2);
        Assert.Equal(0, Mathf.DeltaAngle(0, view.z), 2);

        // Saving through the GameController checkpoint records the broken door as 1Door = 1. With
        // Died set to 1 the reload counts as a checkpoint restart, and the door again has a
        // Rigidbody.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<checkpoint>().LevelSave();
        Assert.Equal(1, PlayerPrefs.GetInt("1Door"));
        PlayerPrefs.SetInt("Died", 1);
        Engine.Load("Level1Real");
        Play.Frames(2);
        Assert.NotNull(Play.Get<Rigidbody>("Door"));
    }
}
