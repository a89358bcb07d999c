/*
 * Builds every scene in code. Register stores one builder per scene name in Engine.Scenes, and
 * each builder creates the tagged objects, colliders, sounds and script components its scene
 * needs. Add attaches a component, fills its null public fields with empty arrays, empty strings
 * and blank textures or clips, and then applies the caller's settings. Each level builder first
 * creates its own objects, then calls Rig for the player, cameras and lighter, then PlayerPlace
 * for the shared props. Several lookups by tag or name work only because of that order. Look turns
 * the player and camera toward an object.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The example host's scene builders: for each scene name, in code, the objects that scene's
/// scripts look up (by tag, name and component), with blank placeholder textures and clips.
/// </summary>
public static class Scenes
{

    public static void Register()
    {
        // Keys are exact scene names, spaces included. The load command rejoins its words with
        // single spaces, so "load Level 5" reaches the "Level 5" entry.
        Engine.Scenes["newTitleNew"] = Title;
        Engine.Scenes["Level1Real"] = Level1;
        Engine.Scenes["Level2A"] = Level2;
        Engine.Scenes["Level3Real"] = Level3;
        Engine.Scenes["Level4RealNoSeriouslyThisOneIsIt"] = Level4;
        Engine.Scenes["Level 5"] = Level5;
        // The project's script execution order: the water-rise script sets up its scene before
        // the level manager replays a checkpoint onto it.
        Engine.ExecutionOrder[typeof(Level3Triggers)] = -100;
    }

    // ---- helpers ----

    public static Texture2D Tex(string name) => new Texture2D(256, 256) { name = name };
    /// <summary>
    /// A mono clip at 44100 samples per second, with the sample count truncated: 0.5 seconds gives
    /// 22050 samples and 2 seconds gives 88200.
    /// </summary>
    public static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    public static GameObject Obj(string name, Vector3 position, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        // The parent is attached first. Since transform.position is in world space, the object
        // ends up exactly at the given point rather than offset from its parent.
        g.transform.position = position;
        return g;
    }

    /// <summary>Adds a component with Unity's serialized defaults: empty arrays and strings, and a
    /// blank placeholder for each texture or clip the scene would have assigned.</summary>
    public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        var c = g.AddComponent<T>();
        // Only MonoBehaviour scripts get defaults; built-in components such as BoxCollider or
        // AudioSource keep what AddComponent gave them.
        if (c is MonoBehaviour)
            foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // A field that already has a value, for instance from an initializer, is left
                // alone; only nulls are replaced.
                if (f.GetValue(c) != null) continue;
                // A null GameObject[] becomes an empty GameObject[], and so on for other element
                // types. Textures and clips are named after their field, so they can be told apart
                // in output.
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(c, Tex(f.Name));
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
            }
        // The caller's settings run last, so they override the defaults filled in above.
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Size is the full extent of the box, so Vector3.one makes a 1x1x1 box.
    /// </summary>
    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false) =>
        Add<BoxCollider>(g, b => { b.size = size; b.isTrigger = trigger; });

    /// <summary>
    /// Each call adds a separate AudioSource, so an object given several clips, like the player's
    /// four breathing sounds, carries one source per clip.
    /// </summary>
    public static AudioSource Audio(GameObject g, string clip, float seconds = 1, bool playOnAwake = false) =>
        Add<AudioSource>(g, a => { a.clip = Clip(clip, seconds); a.playOnAwake = playOnAwake; });

    /// <summary>
    /// Adds one custom GUIStyle per name, in the order given.
    /// </summary>
    public static GUISkin Skin(params string[] styles)
    {
        var skin = new GUISkin { name = "skin" };
        skin.customStyles.AddRange(styles.Select(s => new GUIStyle(s)));
        return skin;
    }

    /// <summary>Turns the player (yaw) and its camera (pitch) so the centre of view meets the object,
    /// as a player would with the mouse.</summary>
    public static void Look(GameObject target)
    {
        // The direction is measured from the camera, not from the player's origin.
        var cam = Camera.main.transform;
        var d = target.transform.position - cam.position;
        var player = GameObject.FindGameObjectWithTag("Player").transform;
        // Yaw runs from +z toward +x: a target straight along +x gives atan2(1, 0) = 90 degrees.
        player.rotation = Quaternion.Euler(0, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        var look = cam.GetComponent<MouseLook>();
        // Pitch is the negated elevation, because a positive x rotation tilts the view down. A
        // target 1 up and 1 away gives atan2(1, 1) = 45, so pitch is -45. The same value goes into
        // MouseLook.pitch and into the camera's local rotation.
        look.pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        cam.localRotation = Quaternion.Euler(look.pitch, 0, 0);
    }

    // ---- title ----

    static void Title()
    {
        // The title scene is a single object carrying the menu scripts. IceScreen_Menu's player
        // field points back at that object, because this scene creates no Player.
        var title = Obj("Title", Vector3.zero);
        Add<menustatemanager>(title);
        Add<mainmenu>(title, m => m.skin = Skin("style1", "style2", "style3", "style4"));
        Add<optionsmenu>(title);
        Add<HeatManagement_Menu>(title);
        Add<IceScreen_Menu>(title, i => { i.player = title; i.breathEffect = Engine.Prefab("Breath"); });
    }

    // ---- the player's rig, on every level ----

    /// <summary>The GameController with checkpoint, the player with its scripts, the main camera,
    /// the second camera and the lighter. Returns the player.</summary>
    public static GameObject Rig()
    {
        // Every level builder makes its GameController before calling Rig, so this lookup finds
        // it; a new one is created only when none exists. The checkpoint component is added either
        // way.
        var controller = GameObject.FindGameObjectWithTag("GameController") ?? Obj("GameController", Vector3.zero, "GameController");
        Add<checkpoint>(controller);

        // The player stands at (0,1,0) and carries all its scripts on this one object. The menu
        // state manager is kept so it can be handed to Pause at the end.
        var player = Obj("Player", new Vector3(0, 1, 0), "Player");
        Add<CharacterController>(player);
        Add<CharacterMotor>(player);
        Add<FPSInputController>(player);
        Add<Sprint>(player);
        Add<HeatManagement>(player);
        Add<RayCaster>(player);
        Add<BullRush>(player);
        Add<SoundCast>(player);
        var state = Add<menustatemanager>(player);
        Add<optionsmenu>(player);
        Add<PlayerEvents>(player);
        Add<AlertManager>(player);
        // Four 2-second breathing clips, each on its own AudioSource on the player.
        foreach (var clip in new[] { "Inhaling", "HeavyBreathing", "TeethChattering", "ReliefBreathing" })
            Audio(player, clip, 2);
        Add<BreathController>(player);
        Add<MouseLook>(player);
        Add<PushObjects>(player);
        Add<LevelJump>(player);
        // Footstep audio lives on child objects, apart from the sources on the player itself.
        var steps = Obj("Footsteps", player.transform.position, parent: player);
        Add<AudioSource>(steps, a => { a.clip = Clip("Footsteps", 0.5f); a.loop = true; });
        Add<SoundFootstepsControl>(steps);
        var wood = Obj("WoodSteps", player.transform.position, parent: player);
        Audio(wood, "WoodStep");
        Add<FCWood>(wood, f => { f.playerController = player; f.footstepSounds = new[] { Clip("WoodStep1", 0.5f), Clip("WoodStep2", 0.5f) }; });

        // Main Camera is a child of the player at world (0,1.8,0), 0.8 above the player's origin.
        // Its MainCamera tag lets Camera.main find it, which Look and Level2 use.
        var cam = Obj("Main Camera", new Vector3(0, 1.8f, 0), "MainCamera", player);
        Add<Camera>(cam);
        Add<MouseLook>(cam);
        Add<CameraBob>(cam);
        Add<CameraShake>(cam, s => s.player = player);
        Add<IceScreen>(cam, i => { i.player = player; i.breathEffect = Engine.Prefab("Breath"); });
        Add<RayCaster>(cam);
        // The second camera shares the main camera's position as its child. Depth 1 makes it
        // render after the main camera, and the lighter hangs under it.
        var cam2 = Obj("Lighter Camera", cam.transform.position, parent: cam);
        Add<Camera>(cam2, c => c.depth = 1);
        Add<MouseLook>(cam2);

        // Offset from the camera by 0.3 on x, -0.3 on y and 0.5 on z in world axes. The Lighter
        // tag is what PlayerPlace and Level4 look it up by.
        var lighter = Obj("Lighter", cam.transform.position + new Vector3(0.3f, -0.3f, 0.5f), "Lighter", cam2);
        Add<Animation>(lighter, a =>
        {
            // The strike and down clips last one second each; the idle clip lasts two seconds and
            // loops.
            a.AddClip(new AnimationClip { length = 1 }, "LighterStrike");
            a.AddClip(new AnimationClip { length = 2, wrapMode = WrapMode.Loop }, "LighterIdle");
            a.AddClip(new AnimationClip { length = 1 }, "LighterDown");
        });
        Audio(lighter, "Kindle");
        Obj("Case", lighter.transform.position, parent: lighter);
        var zippo = Obj("Zippo", lighter.transform.position, parent: lighter);
        Add<MeshRenderer>(zippo);
        // The hierarchy runs Lighter, Zippo, Flame, then FlameLight and FlameParticles. FlameLight
        // starts disabled.
        var flame = Obj("Flame", zippo.transform.position, parent: zippo);
        Add<Light>(Obj("FlameLight", flame.transform.position, parent: flame), l => l.enabled = false);
        var particles = Obj("FlameParticles", flame.transform.position, parent: flame);
        Add<ParticleSystem>(particles);
        Audio(particles, "LighterBurn", 1);
        // The fire prefab gets its Light before it is handed to the Lighter script.
        var fire = Engine.Prefab("Fire");
        Add<Light>(fire);
        Add<Lighter>(lighter, l => { l.fire = fire; l.maxRange = 3; l.maxIntensity = 1; l.startRange = 2; });

        // Pause is added last because it takes both cameras and the state manager created above.
        Add<Pause>(player, p => { p.cam = cam; p.playerCam = cam2; p.stateManager = state; p.skin = Skin("continue", "checkpoint", "help", "quit", "back"); });
        return player;
    }

    // ---- levels ----

    static void Level1()
    {
        // Made or found here, before Rig, so LevelOneDoors sits on the same controller that Rig
        // later gives the checkpoint.
        var controller = GameObject.FindGameObjectWithTag("GameController") ?? Obj("GameController", Vector3.zero, "GameController");
        // The water valve is the first object tagged Switch: checkpoint finds it by that tag.
        var waterLevel = Obj("WaterLevel1", new Vector3(30, 0, 30), "WaterLevel");
        // The water surface gets opacity 0.18; its stab moves it from y 0 down to y -2.
        Add<MeshRenderer>(waterLevel).material.SetFloat("_Opacity", 0.18f);
        Audio(waterLevel, "IcicleCrack");
        Add<IcicleStab>(waterLevel, i => i.endPos = new Vector3(30, -2, 30));
        var waterCold = Obj("WaterCold", waterLevel.transform.position, parent: waterLevel);
        // A 6x2x6 trigger under the water with a heat change of -0.15.
        Box(waterCold, new Vector3(6, 2, 6), true);
        Add<HeatChange>(waterCold, h => h.change = -0.15f);
        // The second pool is built with Icicle, so its stab target is 3 units below it:
        // (40,-3,30).
        var pool = Icicle("WaterLevel1b", new Vector3(40, 0, 30));
        pool.renderer.material.SetFloat("_Opacity", 0.18f);
        Add<HeatChange>(Obj("WaterCold1b", pool.transform.position, parent: pool), h => h.change = -0.15f);
        var source = Obj("WaterSource", new Vector3(30, 3, 34));
        Add<ParticleEmitter>(source);
        Audio(source, "WaterRunning", 3, true).loop = true;
        var coldArea = Obj("ColdArea", new Vector3(30, 1, 26));
        Box(coldArea, new Vector3(4, 4, 4), true);
        Add<HeatChange>(coldArea, h => h.change = -2.5f);
        var spray = Obj("WaterSpray", new Vector3(30, 1, 33));
        var valve = Obj("WaterValve", new Vector3(5, 1.8f, 0), "Switch");
        Box(valve, Vector3.one);
        Audio(valve, "ValveTurn", 2);
        // This one valve drives the water source, the cold area, the spray and both water levels.
        Add<Event_WaterControl>(valve, w =>
        {
            w.waterSources = new[] { source }; w.coldAreas = new[] { coldArea }; w.waterSprays = new[] { spray };
            w.waterLevels = new[] { waterLevel, pool }; w.controlsWaterLevel = true;
        });

        // DoorHinge holds DoorFrame, which holds both frame sides and the solid 2x3x0.2 panel. The
        // door valve is handed only the hinge.
        var hinge = Obj("DoorHinge", new Vector3(-10, 1, 20));
        var frame = Obj("DoorFrame", hinge.transform.position, parent: hinge);
        Obj("FrameLeft", hinge.transform.position, parent: frame);
        Obj("FrameRight", hinge.transform.position, parent: frame);
        Box(Obj("DoorPanel", hinge.transform.position, parent: frame), new Vector3(2, 3, 0.2f));
        var doorValve = Obj("DoorValve", new Vector3(-5, 1.8f, 0));
        Box(doorValve, Vector3.one);
        Audio(doorValve, "DoorValveTurn", 4);
        Add<Event_DoorControl>(doorValve, d => { d.doorHinge = hinge; d.isEnabled = true; });
        var doorTwo = Obj("DoorTwo", new Vector3(-20, 1, 20));
        Audio(doorTwo, "Creak");
        var doorThree = Obj("DoorThree", new Vector3(-25, 1, 20));
        Audio(doorThree, "Creak");
        Add<LevelOneDoors>(controller, d => { d.doorControlArray = new[] { doorValve }; d.doorTwo = doorTwo; d.doorThree = doorThree; });
        var lever = Obj("Lever", new Vector3(5, 1.8f, -5));
        // Switch01 and Switch02 are also tagged Switch, but they are created after WaterValve.
        var switch1 = Obj("Switch01", new Vector3(5, 1.8f, -5), "Switch");
        Box(switch1, Vector3.one);
        Add<SwitchController>(switch1, c => c.valve = lever);
        Box(Obj("Switch02", new Vector3(-5, 1.8f, -5), "Switch"), Vector3.one);

        // Rig runs only after the level objects above exist, and the player-side scripts below
        // need the player it returns.
        var player = Rig();
        Add<openCamera>(player);
        GameObject Lamp(string name, Vector3 at) { var g = Obj(name, at); Add<Light>(g); return g; }
        var falling = new[] { Obj("CeilingPiece1", new Vector3(48, 6, -122)), Obj("CeilingPiece2", new Vector3(48, 6, -124)) };
        Audio(falling[1], "CeilingCrash");
        var dust = Engine.Prefab("Dust");
        Add<ParticleSystem>(dust);
        Add<LevelOneTriggers>(player, t =>
        {
            t.lights = new[] { Lamp("RoomLight1", new Vector3(0, 4, 0)), Lamp("RoomLight2", new Vector3(10, 4, 0)) };
            t.redLights = new[] { Lamp("RedLight", new Vector3(5, 4, 0)) };
            t.speakerlights = new[] { Lamp("SpeakerLight", new Vector3(-5, 4, 0)) };
            t.fallingObj = falling; t.dust = dust;
        });
        var water = Engine.Prefab("PipeWater");
        Add<ParticleEmitter>(water);
        Add<Triggers>(player, t => { t.water = water; t.waterSpray = Engine.Prefab("PipeSpray"); t.fallingObj = Obj("LooseTile", new Vector3(48, 6, -126)); t.lights = new GameObject[0]; });
        Add<Level1Alerts>(player);
        // Six trigger boxes at one spot, told apart only by their names.
        foreach (var name in new[] { "LightOff", "Event_SlamDoor", "CeilingFall", "LevelTwo", "PipeSpawn", "DoorClose" })
            Box(Obj(name, new Vector3(50, 1, 50), "Trigger"), new Vector3(2, 2, 2), true);

        var speaker = Obj("Speaker", new Vector3(-5, 2, -20));
        Box(speaker, new Vector3(6, 4, 6), true);
        Add<AudioSource>(speaker);
        // The speaker's plain AudioSource is added first without a clip. SpeakerAudio gets the
        // 3-second voice, a 1-second start delay and its own lamp.
        Add<SpeakerAudio>(speaker, a => { a.sound = Clip("SpeakerVoice", 3); a.startDelay = 1; a.speakerLight = Lamp("SpeakerLamp", new Vector3(-5, 3, -20)); });
        var radio = Obj("Radio", new Vector3(-8, 2, -20));
        Box(radio, new Vector3(2, 2, 2), true);
        Audio(radio, "Static", 2);
        Add<DelayedClipPlayer>(radio, a => a.startDelay = 2);
        var pipes = Obj("PipeKnock", new Vector3(-8, 2, -24));
        Box(pipes, new Vector3(2, 2, 2), true);
        // The pipe knock points at the radio object, with a 0.5-second delay.
        Add<DelayedSourcePlayer>(pipes, a => { a.Obj = radio; a.delay = 0.5f; });
        var music = Obj("Music", Vector3.zero);
        Audio(music, "Music");
        Add<MusicManager>(music);
        Trigger("musicTrigger", new Vector3(0, 1, -30), "Untagged");

        var sparkRoot = Obj("Sparks", new Vector3(60, 2, 0));
        Add<ParticleSystem>(sparkRoot);
        Add<ParticleSystem>(Obj("SparksInner", sparkRoot.transform.position, parent: sparkRoot));
        var fireFx = Obj("FireParticles", new Vector3(60, 1, 0));
        Add<ParticleEmitter>(fireFx);
        var electricity = Obj("Electricity", new Vector3(60, 2, 0));
        Audio(electricity, "Electricity", 2);
        var electrical = Obj("ElectricalFire", new Vector3(60, 1, 0));
        Box(electrical, new Vector3(4, 4, 4), true);
        Audio(electrical, "Hum");
        var fireCold = Obj("FireColdArea", new Vector3(60, 1, 5));
        // The fire's cold area starts inactive and is handed to Event_ElectricalFire.
        fireCold.SetActive(false);
        Add<Event_ElectricalFire>(electrical, e =>
        {
            e.sparksParticleArray = new[] { sparkRoot }; e.fireParticleArray = new[] { fireFx };
            e.lights = new[] { Lamp("FlashLight", new Vector3(60, 4, 0)) }; e.fireLights = new[] { Lamp("FireLight", new Vector3(60, 1, 0)) };
            e.audioSource = electricity; e.coldArea = fireCold;
        });
        // PlayerPlace must run before Effects. Effects finds Checkpoint by name, and PlayerPlace
        // is what creates it; without it Find returns null.
        PlayerPlace(player);
        Effects();
    }

    /// <summary>
    /// Builds a solid 4x3x1 wall with a crackle sound and an IceRipple that uses both icicle
    /// prefabs, 4 divisions, 3 prefabs per formation and the given group number.
    /// </summary>
    static IceRipple Ripple(string name, Vector3 at, int group, GameObject[] prefabs)
    {
        var g = Obj(name, at);
        Box(g, new Vector3(4, 3, 1));
        Audio(g, "IceCrackle", 1);
        return Add<IceRipple>(g, r => { r.prefab = prefabs[0]; r.prefab1 = prefabs[1]; r.divisions = 4; r.numberOfPrefabsPerFormation = 3; r.groupNumber = group; });
    }

    /// <summary>Ice ripples and ambient effects, placed in level 1.</summary>
    static void Effects()
    {
        // Two icicle prefabs, Icicle0 and Icicle1, scaled to 0.8, with particles that do not play
        // on awake. Every ripple shares them.
        var ice = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            ice[i] = Engine.Prefab("Icicle" + i);
            ice[i].transform.localScale = Vector3.one * 0.8f;
            Add<ParticleSystem>(ice[i], p => p.playOnAwake = false);
            Add<ScalingIce>(ice[i]);
        }
        // Ripple groups: RippleA is 0, RippleB 1 and RippleC 2 in the sequence, and the checkpoint
        // and valve ripples are both 1.
        var onEntry = Trigger("RippleTrigger", new Vector3(-30, 1, -30), "Untagged");
        Add<Event_IceRipple>(onEntry, e => e.spawningAreas = new[] { Ripple("RippleA", new Vector3(-30, 1, -34), 0, ice) });
        var sequence = Trigger("RippleSequence", new Vector3(-40, 1, -30), "Untagged");
        Audio(sequence, "IceRumble", 1);
        Add<Event_IceRippleSequntial>(sequence, e =>
        {
            e.frameWaitNumber = 10;
            e.spawningAreas = new[] { Ripple("RippleB", new Vector3(-40, 1, -34), 1, ice), Ripple("RippleC", new Vector3(-40, 1, -38), 2, ice) };
        });
        // Checkpoint and WaterValve come from earlier builders and are both found by name.
        var checkpoint = GameObject.Find("Checkpoint");
        Audio(checkpoint, "IceRumble", 1);
        Add<Event_IceRippleOnCheckpoint>(checkpoint, e => { e.frameWaitNumber = 10; e.spawningAreas = new[] { Ripple("RippleD", new Vector3(10, 1, 10), 1, ice) }; });
        Add<Event_IceRippleValveActivated>(GameObject.Find("WaterValve"), e => e.spawningAreas = new[] { Ripple("RippleE", new Vector3(10, 1, -10), 1, ice) });

        // Add<Light> returns the light, and its gameObject then receives the Fire script, so the
        // light and the script share one object.
        Add<Fire>(Add<Light>(Obj("Campfire", new Vector3(-10, 1, -40))).gameObject, f => { f.maxIntensity = 4; f.maxRange = 10; f.startRange = 5; });
        Add<FlickeringLight>(Add<Light>(Obj("FlickerLamp", new Vector3(-12, 3, -40))).gameObject, f => { f.startRange = 3; f.maxRange = 5; f.maxIntensity = 1; });
        var glow = Obj("GlowLamp", new Vector3(-14, 3, -40));
        Add<Light>(glow);
        Add<MeshRenderer>(glow).materials = new[] { new Material(), new Material() };
        Add<glowFlicker>(glow);
        Add<MeshRenderer>(Obj("WaterfallSheet", new Vector3(-16, 3, -40)));
        Add<UVScroller>(GameObject.Find("WaterfallSheet"));
        Add<MeshRenderer>(Obj("IcyWall", new Vector3(-18, 3, -40)));
        Add<Icyness>(GameObject.Find("IcyWall"));
        var creepy = Obj("CreepyNoise", new Vector3(-20, 3, -40));
        Add<AudioSource>(creepy, a => a.playOnAwake = false);
        Add<AmbientCreepyNoise>(creepy, c => { c.noises = new[] { Clip("Whisper", 2), Clip("Scrape", 2) }; c.delay = 3; });
        Add<InteractiveWater>(Trigger("Puddle", new Vector3(-22, 0, -40), "Untagged"));
        var sparkle = Obj("Sparkle", new Vector3(-24, 1, -40));
        Obj("SparkleEmber", sparkle.transform.position, parent: sparkle);
        // The sparkle has one child ember and gets a 2-second time-out with detachChildren set.
        Add<TimedObjectDestructor>(sparkle, t => { t.timeOut = 2; t.detachChildren = true; });
        Add<PrototypeEnd>(Trigger("PrototypeEnd", new Vector3(-26, 1, -40), "Untagged"));
    }

    /// <summary>An object with an icicle's stab (IcicleStab) and its crack sound.</summary>
    static GameObject Icicle(string name, Vector3 at, GameObject parent = null)
    {
        var g = Obj(name, at, parent: parent);
        Add<MeshRenderer>(g);
        Audio(g, "IcicleCrack");
        // The stab target is 3 units below the start: an icicle at (-20,4,-22) targets
        // (-20,1,-22).
        Add<IcicleStab>(g, i => i.endPos = at + new Vector3(0, -3, 0));
        return g;
    }

    static GameObject Emitter(string name, Vector3 at, GameObject parent = null)
    {
        var g = Obj(name, at, parent: parent);
        Add<ParticleEmitter>(g);
        // A looping 3-second water clip that does not play on awake.
        Audio(g, "WaterRunning", 3).loop = true;
        return g;
    }

    /// <summary>
    /// Builds a 4x4x4 trigger cube with a HeatChange of the given amount. Every Zone in this file
    /// uses a negative amount.
    /// </summary>
    static GameObject Zone(string name, Vector3 at, float change, string tag = "Untagged")
    {
        var g = Obj(name, at, tag);
        Box(g, new Vector3(4, 4, 4), true);
        Add<HeatChange>(g, h => h.change = change);
        return g;
    }

    /// <summary>
    /// Builds a 2x2x2 trigger. The tag defaults to Trigger, and callers pass Untagged for triggers
    /// that carry only their own script.
    /// </summary>
    static GameObject Trigger(string name, Vector3 at, string tag = "Trigger")
    {
        var g = Obj(name, at, tag);
        Box(g, new Vector3(2, 2, 2), true);
        return g;
    }

    static void Level2()
    {
        // Unlike Level1, this level always creates its controller and does not look one up.
        var controller = Obj("GameController", Vector3.zero, "GameController");
        // Built as an icicle and then retagged WaterLevel, because Icicle leaves its object
        // Untagged.
        var waterLevel = Icicle("WaterLevel2", new Vector3(0, 0, 30));
        waterLevel.tag = "WaterLevel";
        // Two fountains tagged StupidWater, at (10,1,30) and (11,1,30).
        for (int i = 0; i < 2; i++) Add<ParticleEmitter>(Obj("Fountain" + i, new Vector3(10 + i, 1, 30), "StupidWater"));
        Add<LevelTwoWater>(controller, w =>
        {
            w.waterWalls = new[] { Emitter("WaterWall1", new Vector3(10, 2, 20)), Emitter("WaterWall2", new Vector3(12, 2, 20)) };
            w.coldAreas = new[] { Zone("WallCold1", new Vector3(10, 1, 18), -5), Zone("WallCold2", new Vector3(12, 1, 18), -5) };
        });
        var wheel = Obj("ValveWheel", new Vector3(5, 1.8f, 0));
        var switch1 = Obj("Switch01", new Vector3(5, 1.8f, 0), "Switch");
        Box(switch1, Vector3.one);
        Add<ValveSwitch>(switch1, v => v.valve = wheel);

        var chase = Obj("Chase01", new Vector3(0, 1, -20));
        Box(chase, new Vector3(4, 4, 4), true);
        var cubes = new GameObject[3];
        for (int i = 0; i < cubes.Length; i++)
        {
            // Chase cubes step back 4 units each, to z -24, -28 and -32. Each cube's HeatChange
            // gets its own ice mesh child as its ice list.
            cubes[i] = Zone("ChaseCube" + i, new Vector3(0, 1, -24 - 4 * i), -1);
            var ice = Obj("ChaseIce" + i, cubes[i].transform.position, parent: cubes[i]);
            Add<MeshRenderer>(ice);
            cubes[i].GetComponent<HeatChange>().ice = new[] { ice };
        }
        Add<Chase>(chase, c => c.cubes = cubes);

        var sequence = Obj("IceCubes", new Vector3(20, 1, -20));
        Box(sequence, new Vector3(4, 4, 4), true);
        var seqCubes = new GameObject[2];
        for (int i = 0; i < seqCubes.Length; i++)
        {
            seqCubes[i] = Zone("SequenceCube" + i, new Vector3(20, 1, -24 - 4 * i), -1);
            // Sequence cubes sit at z -24 and -28. Each has an icicle 3 units above it, at y 4,
            // whose stab target is back at cube height, y 1.
            seqCubes[i].GetComponent<HeatChange>().ice = new[] { Icicle("SequenceIcicle" + i, seqCubes[i].transform.position + Vector3.up * 3) };
        }
        var dust = Obj("Dust", new Vector3(20, 3, -20));
        Add<ParticleEmitter>(dust);
        Add<IceCubeSequence>(sequence, q => { q.cubes = seqCubes; q.dust = new[] { dust }; q.delay = 0.5f; });

        var stab = Trigger("StabTrigger", new Vector3(-20, 1, -20), "Untagged");
        var stabIcicle = Icicle("StabIcicle", new Vector3(-20, 4, -22));
        Add<IcicleStabControl>(stab, c => { c.seconds = 1; c.stabObjects = new[] { stabIcicle }; });
        var spikes = Trigger("SpikeTrap", new Vector3(-20, 1, -30), "Untagged");
        // The spike starts below ground at y -1, and its stab target is y -4.
        var spike = Icicle("Spike", new Vector3(-20, -1, -30));
        Add<SpikesOnEnter>(spikes, t => t.spikes = new[] { spike });

        var pulsing = Obj("PulsingWater", new Vector3(-20, 2, 20));
        var sources = Obj("Sources", pulsing.transform.position, parent: pulsing);
        Emitter("PulseSource1", pulsing.transform.position, sources);
        Emitter("PulseSource2", pulsing.transform.position, sources);
        // Both pulsing emitters sit under a child named Sources; no field of Event_WaterPulsing
        // points at them.
        Add<Event_WaterPulsing>(pulsing, w =>
        {
            w.coldAreas = new[] { Zone("PulseCold", new Vector3(-20, 1, 18), -1) };
            w.runAtMaximumCounter = 60; w.delayFlowing = 30; w.counterOffset = 0;
        });

        var player = Rig();
        var falling = new[] { Obj("CatwalkPart1", new Vector3(0, 8, 10)), Obj("CatwalkPart2", new Vector3(2, 8, 10)) };
        var emitter = Obj("CatwalkSound", new Vector3(0, 8, 10));
        Audio(emitter, "CatwalkCreak", 1);
        Add<Level2Triggers>(player, t =>
        {
            // Camera.main works here because Rig has already made the tagged Main Camera.
            t.fallingObjs = falling; t.soundEmitter = emitter; t.camera = Camera.main.gameObject;
            t.nextSound = Clip("CatwalkSnap"); t.finalSound = Clip("CatwalkCrash");
        });
        Add<Level2Alert>(player);
        // Four triggers at one spot, named after their events; "Level 3" includes a space.
        foreach (var name in new[] { "CatwalkFall", "lookBackTrigger", "EndShake", "Level 3" })
            Trigger(name, new Vector3(40, 1, 0));
        PlayerPlace(player);
    }

    static void Level3()
    {
        var controller = Obj("GameController", Vector3.zero, "GameController");
        Add<Level3Manager>(controller);
        var source = Emitter("Level3Source", new Vector3(30, 3, 34));
        var valve = Obj("WaterValve", new Vector3(5, 1.8f, 0), "Switch");
        Box(valve, Vector3.one);
        Audio(valve, "ValveTurn", 2);
        Add<Event_WaterControl>(valve, w => { w.waterSources = new[] { source }; w.coldAreas = new[] { Zone("Level3Cold", new Vector3(30, 1, 26), -2.5f) }; });

        var chase = Obj("Chase01", new Vector3(0, 1, -20));
        Box(chase, new Vector3(4, 4, 4), true);
        for (int i = 0; i < 2; i++)
        {
            var cube = Zone("Level3Cube" + i, new Vector3(0, 1, -24 - 4 * i), -1);
            // Parented after creation, which keeps the world position Zone set, so the cubes stay
            // at z -24 and -28 under the chase object.
            cube.transform.parent = chase.transform;
            for (int j = 0; j < 2; j++)
            {
                // Two icicles per cube, offset 0 and 1 on x, named by cube and then icicle:
                // RisingIcicle10 is cube 1, icicle 0.
                var icicle = Obj($"RisingIcicle{i}{j}", cube.transform.position + new Vector3(j, 0, 0), parent: cube);
                Audio(icicle, "IcicleCrack");
                Add<IcicleStabV2>(icicle);
            }
        }
        Add<Level3Chase>(chase, c => { c.delay = 1; c.seconds = 1; });
        Add<ParticleEmitter>(Obj("Level3Dust", new Vector3(0, 3, -22), "Dust"));
        for (int i = 0; i < 2; i++)
        {
            // No field here refers to these icicles; their Icicle tag is all that sets them apart.
            var icicle = Obj("TaggedIcicle" + i, new Vector3(-20 - i, 1, -20), "Icicle");
            Audio(icicle, "IcicleCrack");
            Add<IcicleStabV2>(icicle);
        }
        Add<IcicleControlV2>(Trigger("IcicleTrap", new Vector3(-20, 1, -10), "Untagged"), c => c.delay = 1);
        // Each teleport trigger gets HeatManagement through Add, then its teleport script through
        // plain AddComponent, which skips Add's filling of null fields.
        Add<HeatManagement>(Trigger("Teleport", new Vector3(-40, 1, 0), "Untagged")).gameObject.AddComponent<Teleport>();
        Add<HeatManagement>(Trigger("Teleportto4", new Vector3(-40, 1, 5), "Untagged")).gameObject.AddComponent<Teleportto4>();
        Add<HeatManagement>(Trigger("Teleportto5", new Vector3(-40, 1, 10), "Untagged")).gameObject.AddComponent<Teleportto5>();

        var player = Rig();
        // All five fountains and the waterfall share one position, (100,2,-90).
        GameObject Fountain(string name) { var g = Obj(name, new Vector3(100, 2, -90)); Add<ParticleEmitter>(g); return g; }
        Add<ParticleSystem>(Obj("Level3Snow", new Vector3(100, 10, -80)));
        var music = Obj("WaterMusic", Vector3.zero);
        var water = Obj("Level3Water", new Vector3(100, -40, -90));
        Add<Level3Triggers>(player, t =>
        {
            t.water = water; t.fountain1 = Fountain("Fountain1"); t.fountain2 = Fountain("Fountain2"); t.fountain3 = Fountain("Fountain3");
            t.fountain4 = Fountain("Fountain4"); t.fountain5 = Fountain("Fountain5"); t.waterfall1 = Fountain("Waterfall1");
            // Audio returns the new source, so waterMusic is the 30-second source on WaterMusic.
            t.waterMusic = Audio(music, "WaterMusic", 30);
        });
        Add<Level3Alert>(player);
        Trigger("WaterRiseTrigger", new Vector3(40, 1, 0));
        Trigger("Level 4", new Vector3(40, 1, 5));
        PlayerPlace(player);
    }

    static void Level4()
    {
        var controller = Obj("GameController", Vector3.zero, "GameController");
        var water = Obj("Level4Water", new Vector3(0, -20, 0));
        var valves = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Valve1 is at (5,1.8,0), Valve2 at (-5,1.8,0) and Valve3 at (5,1.8,-5). Each one is
            // given the controller as its level manager.
            valves[i] = Obj("Valve" + (i + 1), new Vector3(i == 1 ? -5 : 5, 1.8f, i == 2 ? -5 : 0));
            Box(valves[i], Vector3.one);
            Audio(valves[i], "ValveTurn", 1);
            Add<ValveTurner>(valves[i], v => v.levelManager = controller);
        }
        Add<WaterLevel>(controller, w => { w.water = water; w.valve1 = valves[0]; w.valve2 = valves[1]; w.valve3 = valves[2]; });
        for (int i = 0; i < 2; i++)
            Add<DebrisBob>(Obj("Debris" + i, new Vector3(10 + i, -40, 10)), d => { d.water = water; d.manager = controller; });

        var player = Rig();
        // The player exists only after Rig, so the player fields of WaterLevel and of each Debris
        // object are filled in afterwards.
        controller.GetComponent<WaterLevel>().player = player;
        foreach (var d in GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name.StartsWith("Debris"))) d.GetComponent<DebrisBob>().player = player;
        var cam2 = Obj("CutsceneCamera", new Vector3(60, 10, 40), "MainCamera");
        Add<Camera>(cam2, c => c.enabled = false);
        Audio(cam2, "CutsceneDrone", 3);
        var target = Obj("CutsceneTarget", new Vector3(60, -10, 0));
        Add<CutsceneCamera>(cam2, c => { c.lookat = target.transform; c.player = player; });
        var hall = Obj("Hall", new Vector3(0, 0, 50));
        Add<EndOfLevelCutscene>(player, e =>
        {
            e.hall = hall; e.levelManager = controller; e.cam1 = Camera.main; e.cam2 = cam2.GetComponent<Camera>();
            // The lighter is found by the tag Rig gave it.
            e.lighter = GameObject.FindGameObjectWithTag("Lighter");
        });
        Add<Level4Alert>(player);
        Trigger("EndShakeTrigger", new Vector3(40, 1, 0), "Untagged");
        Trigger("Level 5", new Vector3(40, 1, 5));
        PlayerPlace(player);
    }

    static void Level5()
    {
        var controller = Obj("GameController", Vector3.zero, "GameController");
        Add<CreditsScreen>(controller);
        var player = Rig();
        Add<WhiteFadeTrigger>(Trigger("WhiteFade", new Vector3(0, 1, 20), "Untagged"));
        PlayerPlace(player);
    }

    /// <summary>The objects the player's own jobs use: heat zones, kindling, a checkpoint, a box,
    /// a weapon, a note, the breakable door and a wooden floor.</summary>
    static void PlayerPlace(GameObject player)
    {
        // The floor is 1 unit thick and centred at y -0.5, so its top is y 0. The wood floor at
        // -0.45 tops out at 0.05, just above it, at z 40.
        Box(Obj("Floor", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200));
        Box(Obj("WoodFloor", new Vector3(0, -0.45f, 40), "Wood"), new Vector3(10, 1, 10));
        var cold = Obj("ColdZone", new Vector3(20, 1, 0));
        Box(cold, new Vector3(4, 4, 4), true);
        // The cold zone changes heat by -5 and the fire zone by +10.
        Add<HeatChange>(cold, h => h.change = -5);
        var warm = Obj("FireZone", new Vector3(-20, 1, 0));
        Box(warm, new Vector3(4, 4, 4), true);
        Add<HeatChange>(warm, h => h.change = 10);
        Box(Obj("Kindling", new Vector3(0, 1.8f, 5), "Kindling"), Vector3.one);
        Box(Obj("Checkpoint", new Vector3(5, 1.8f, 5), "Checkpoint"), Vector3.one);
        var box = Obj("Box", new Vector3(0, 1.8f, -5));
        Box(box, Vector3.one);
        // The box has a Rigidbody with gravity off. Its MoveableObject gets the Lighter by tag, so
        // Rig must already have run.
        Add<Rigidbody>(box, r => r.useGravity = false);
        Audio(box, "BoxDrop");
        Add<MoveableObject>(box, m => m.lighter = GameObject.FindGameObjectWithTag("Lighter"));
        var weapon = Obj("Pipe", new Vector3(-5, 1, -5), "weapon");
        Box(weapon, new Vector3(2, 2, 2), true);
        // The weapon is a 2x2x2 trigger tagged weapon, and its child carries a kinematic
        // Rigidbody.
        Add<Rigidbody>(Obj("PipeBody", weapon.transform.position, parent: weapon), r => r.isKinematic = true);
        var note = Obj("Note", new Vector3(-5, 1.8f, 5));
        Box(note, Vector3.one);
        Add<Narrative_Event>(note, n => n.skin = Skin("back"));
        var hint = Obj("HintStrike", new Vector3(10, 1, -10));
        Box(hint, new Vector3(2, 2, 2), true);
        // The hint is removable, takes input, and uses "f" as its removal key.
        Add<PlayerAlert>(hint, a => { a.takesInput = true; a.removalKey = "f"; a.removeable = true; });
        Box(Obj("AlertLighter", new Vector3(10, 1, 10), "Alert"), new Vector3(2, 2, 2), true);
        var door = Obj("Door", new Vector3(0, 1, 15));
        Box(door, new Vector3(2, 3, 0.2f));
        // BullRush is added by Rig, so PlayerPlace must be given the player that Rig returned.
        player.GetComponent<BullRush>().door = door;
    }
}
