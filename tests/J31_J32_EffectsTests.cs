/*
 * Checks level one effects. Ice finds the icicles a ripple creates by a name prefix on untagged
 * objects. J31 covers ripples started by a trigger, by a sequence, by the checkpoint and by the
 * valve. The J32 tests check light flicker bounds and glow toggling, the waterfall UV scroll, the
 * icyness keys, the rare creepy noises, timed destruction and the puddle's started flag.
 */
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J31_J32_EffectsTests
{
    /// <summary>
    /// Only untagged objects whose names start with the ripple name plus "_CreatedIce" are counted.
    /// </summary>
    static GameObject[] Ice(string ripple) =>
        GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name.StartsWith(ripple + "_CreatedIce")).ToArray();

    [Fact]
    public void J31_ripples_spawn_collapsed_icicles_and_grow_them_on_entry_in_groups_on_checkpoint_and_valve()
    {
        var p = Play.Level1();
        Assert.Equal(12, Ice("RippleA").Length); // 4 divisions x 3 rows
        // Every icicle is spawned at zero scale.
        Assert.All(Ice("RippleA"), g => Assert.Equal(Vector3.zero, g.transform.localScale));
        Engine.Enter(p, Play.Find("RippleTrigger"));
        Play.Frames(300);
        Assert.True(Play.Get<IceRipple>("RippleA").isComplete);
        Assert.All(Ice("RippleA"), g => Assert.InRange(g.transform.localScale.x, 0.69f, 0.7f)); // sin 44
        Assert.All(Ice("RippleA"), g => Assert.True(g.GetComponent<ParticleSystem>().isPlaying));

        Engine.Enter(p, Play.Find("RippleSequence"));
        Engine.Enter(p, Play.Find("RippleSequence")); // again during the 10-frame wait: one wait still
        // RippleB starts between 9 and 12 frames after entry. RippleC starts within 150 frames
        // after that.
        Play.Frames(9);
        Assert.False(Play.Get<IceRipple>("RippleB").started);
        Play.Frames(3);
        Assert.True(Play.Get<IceRipple>("RippleB").started);
        Assert.False(Play.Get<IceRipple>("RippleC").started);
        Play.Frames(150);
        Assert.True(Play.Get<IceRipple>("RippleC").started);

        Play.Press("f");
        Play.Frames(30);
        Play.Look("Checkpoint");
        Assert.False(Play.Get<IceRipple>("RippleD").started);
        Engine.Sounds.Clear();
        Play.Press("e");
        // The checkpoint starts RippleD between 8 and 12 frames after e, with exactly one
        // IceRumble sound.
        Play.Frames(8);
        Assert.False(Play.Get<IceRipple>("RippleD").started);
        Play.Frames(4);
        Assert.True(Play.Get<IceRipple>("RippleD").started);
        Assert.Single(Engine.Sounds, "Checkpoint: IceRumble");
        Play.Look("WaterValve");
        Play.Press("e");
        Play.Frames(2);
        // The valve starts RippleE within two frames.
        Assert.True(Play.Get<IceRipple>("RippleE").started);
    }

    [Fact]
    public void J32_lights_flicker_within_bounds_glow_toggles_and_uv_scrolls()
    {
        Play.Level1();
        var fire = Play.Get<Light>("Campfire");
        var lamp = Play.Get<Light>("FlickerLamp");
        var glow = Play.Get<Light>("GlowLamp");
        int toggles = 0;
        // on holds the last seen glow state, so toggles counts only real changes over 240 frames.
        for (int i = 0, on = 1; i < 240; i++)
        {
            Play.Frames(1);
            Assert.InRange(fire.intensity, 2, 4);
            Assert.InRange(fire.range, 5, 10);
            Assert.InRange(lamp.intensity, 0, 1);
            Assert.InRange(lamp.range, 0, 5);
            if (glow.enabled != (on == 1)) { toggles++; on = 1 - on; }
            var c = Play.Get<Renderer>("GlowLamp").materials[1].color;
            // After frame 60, the glow material's red channel is 1 while lit and 0.5 while off.
            if (i > 60) Assert.Equal(glow.enabled ? 1 : 0.5f, c.r);
        }
        Assert.InRange(toggles, 4, 24); // on for 0 to 1 s, off for 0 to 0.2 s, not a flicker every frame
        // The waterfall's UV offset y must equal time times 0.1. It is read from the material's
        // props dictionary by a late-bound lookup.
        Assert.Equal(Time.time * 0.1f, ((Vector2)((System.Collections.Generic.Dictionary<string, object>)RuntimeServices.GetProperty(Play.Get<Renderer>("WaterfallSheet").material, "props"))["_MainTex_ST"]).y, 4);
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
    }

    [Fact]
    public void J32_icyness_keys_noises_water_flag_timed_destruction()
    {
        Play.Level1();
        var icy = Play.Get<Renderer>("IcyWall").material;
        Input.Hold("[1]", 10);
        Play.Frames(10);
        // Holding [1] for 10 frames brings icyness to 1.5. Holding [2] for 30 frames brings it to
        // 0.5.
        Assert.Equal(1.5f, icy.GetFloat("_icyness"), 3);
        Input.Hold("[2]", 30);
        Play.Frames(30);
        Assert.Equal(0.5f, icy.GetFloat("_icyness"), 3);

        Assert.NotNull(Play.Find("SparkleEmber").transform.parent);
        bool Noise(string s) => s == "CreepyNoise: Whisper" || s == "CreepyNoise: Scrape";
        Engine.Sounds.Clear();
        Play.Frames(1200);
        Assert.InRange(Engine.Sounds.Count(Noise), 0, 2); // a 2% check every 1 to 3 seconds
        // After 1200 frames Sparkle is destroyed and SparkleEmber is detached from its parent.
        Assert.Null(Play.Find("Sparkle"));
        Assert.Null(Play.Find("SparkleEmber").transform.parent);
        // Polls in 60-frame steps, up to 1800 steps, until a noise occurs.
        for (int s = 0; s < 1800 && !Engine.Sounds.Any(Noise); s++) Play.Frames(60);
        Assert.Contains(Engine.Sounds, Noise);

        var puddle = Play.Get<InteractiveWater>("Puddle");
        Engine.Enter(Play.Player, puddle.gameObject);
        Assert.True((bool)RuntimeServices.GetProperty(puddle, "started"));
        Engine.Exit(Play.Player, puddle.gameObject);
        Play.Frames(9);
        // started stays true for 9 frames after exit and is false by 11.
        Assert.True((bool)RuntimeServices.GetProperty(puddle, "started"));
        Play.Frames(2);
        Assert.False((bool)RuntimeServices.GetProperty(puddle, "started"));
    }
}
