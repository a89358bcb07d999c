/*
 * Saves and restores per-level progress flags in PlayerPrefs so that a reloaded level resumes with
 * earlier events already triggered. LevelSave and LevelStart both read the stored "Level" name and
 * dispatch to matching per-level methods. Save methods read live component members by name and set
 * flags to 1. Load methods read those flags and write state back into scene components through
 * late-bound property sets and method calls. Flags go back to 0 only through Reset, so they build
 * up across saves until it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class checkpoint : MonoBehaviour
{
	public checkpoint ()
	{
	}
	
	/// <summary>
	/// Clears every flag the load methods read. The save methods only ever write 1, so without this
	/// call a flag stays set across saves and restarts.
	/// </summary>
	public virtual void Reset()
	{
		MonoBehaviour.print("Resetting the checkpoints");
		PlayerPrefs.SetInt("1Lights", 0);
		PlayerPrefs.SetInt("1Valve", 0);
		PlayerPrefs.SetInt("1Door", 0);
		PlayerPrefs.SetInt("2Catwalk", 0);
		PlayerPrefs.SetInt("2Chase", 0);
		PlayerPrefs.SetInt("2Door", 0);
		PlayerPrefs.SetInt("2Water", 0);
		PlayerPrefs.SetInt("3WaterLevel", 0);
		PlayerPrefs.SetInt("3Door", 0);
		PlayerPrefs.SetInt("3Water", 0);
		PlayerPrefs.SetInt("3Chase", 0);
		PlayerPrefs.SetInt("4Restaurant", 0);
		PlayerPrefs.SetInt("4Candy", 0);
		PlayerPrefs.SetInt("4Gift", 0);
	}
	
	public virtual void LevelStart()
	{
		// The stored name picks one loader, and a name that matches none of the five restores
		// nothing. LevelSave compares against the same five strings, so a renamed level must
		// change in both places.
		string levelName = PlayerPrefs.GetString("Level");
		if (levelName.Equals("Level1Real"))
		{
			Level1();
		}
		else if (levelName.Equals("Level2A"))
		{
			// Level2 contains a yield, so it has to run as a coroutine; a plain call would only
			// create the enumerator and none of its body would execute.
			StartCoroutine_Auto(Level2());
		}
		else if (levelName.Equals("Level3Real"))
		{
			Level3();
		}
		else if (levelName.Equals("Level4RealNoSeriouslyThisOneIsIt"))
		{
			Level4();
		}
		else if (levelName.Equals("Level 5"))
		{
			Level5();
		}
	}
	
	public virtual void Level1()
	{
		MonoBehaviour.print("Loading Level 1");
		// Each set flag replays one event by writing a scene component's member or calling its
		// method by name. These names resolve only at run time, so a misspelt component or member
		// fails when the level loads, not when the code compiles.
		if (PlayerPrefs.GetInt("1Lights") == 1)
		{
			UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("Player").GetComponent("LevelOneTriggers"), "LightsOff", new object[0], typeof(MonoBehaviour));
		}
		if (PlayerPrefs.GetInt("1Door") == 1)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("BullRush"), "doorBreaking", true);
		}
		if (PlayerPrefs.GetInt("1Valve") == 1)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Switch").GetComponent("Event_WaterControl"), "controlInt", 1);
		}
	}
	
	public virtual IEnumerator Level2()
	{
		MonoBehaviour.print("Loading Level 2");
		if (PlayerPrefs.GetInt("2Catwalk") == 1)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level2Triggers"), "catwalk", true);
			// The property comes back as a plain object; Coerce converts it only when it is not
			// already a GameObject array, and the cast then treats it as one.
			object value = UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level2Triggers"), "fallingObjs");
			if (!(value is GameObject[]))
			{
				value = RuntimeServices.Coerce(value, typeof(GameObject[]));
			}
			GameObject[] fallingObjs = (GameObject[]) value;
			for (int i = 0; i < fallingObjs.Length; i++)
			{
				// Each falling object gets a new Rigidbody of mass 10 so it falls under physics.
				// GetComponent then fetches that same body, and continuous dynamic detection keeps
				// fast contacts from passing through colliders.
				fallingObjs[i].AddComponent(typeof(Rigidbody));
				((Rigidbody)fallingObjs[i].GetComponent(typeof(Rigidbody))).mass = 10f;
				((Rigidbody)fallingObjs[i].GetComponent(typeof(Rigidbody))).collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			}
			// Gravity is raised to -18 for 1.5 seconds, then set to -9.81 and not to its earlier
			// value. Because of this wait, the chase, door and water flags below apply 1.5 seconds
			// late when the catwalk flag is set, and at once otherwise.
			Physics.gravity = new Vector3(0f, -18f, 0f);
			yield return new WaitForSeconds(1.5f);
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
		}
		if (PlayerPrefs.GetInt("2Chase") == 1)
		{
			// The chase always restores as state 1, since Level2Save records any state other than
			// 0 as one flag.
			RuntimeServices.SetProperty(GameObject.Find("Chase01").GetComponent("Chase"), "state", 1);
		}
		if (PlayerPrefs.GetInt("2Door") == 1)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("BullRush"), "doorBreaking", true);
		}
		if (PlayerPrefs.GetInt("2Water") == 1)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("WaterLevel").GetComponent("IcicleStab"), "state", 1);
		}
	}
	
	public virtual void Level3()
	{
		MonoBehaviour.print("Loading Level 3");
		if (PlayerPrefs.GetInt("3WaterLevel") == 1)
		{
			// The shake gets 0.25 and 0.008 as its two arguments. Six water objects then follow
			// one pattern: read the object from Level3Triggers, read its particleEmitter, turn
			// emission on, and propagate the change back through both members. That last step
			// makes the edit stick even if either member was read as a value-type copy.
			UnityRuntimeServices.Invoke(Camera.main.GetComponent("CameraShake"), "Shake", new object[] {0.25f, 0.008f}, typeof(MonoBehaviour));
			Component triggers = GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers");
			object waterObject = UnityRuntimeServices.GetProperty(triggers, "fountain1");
			object emitter = UnityRuntimeServices.GetProperty(waterObject, "particleEmitter");
			RuntimeServices.SetProperty(emitter, "emit", true);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
				new UnityRuntimeServices.MemberValueTypeChange(waterObject, "particleEmitter", emitter),
				new UnityRuntimeServices.MemberValueTypeChange(triggers, "fountain1", waterObject)});
			triggers = GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers");
			waterObject = UnityRuntimeServices.GetProperty(triggers, "fountain2");
			emitter = UnityRuntimeServices.GetProperty(waterObject, "particleEmitter");
			RuntimeServices.SetProperty(emitter, "emit", true);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
				new UnityRuntimeServices.MemberValueTypeChange(waterObject, "particleEmitter", emitter),
				new UnityRuntimeServices.MemberValueTypeChange(triggers, "fountain2", waterObject)});
			triggers = GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers");
			waterObject = UnityRuntimeServices.GetProperty(triggers, "fountain3");
			emitter = UnityRuntimeServices.GetProperty(waterObject, "particleEmitter");
			RuntimeServices.SetProperty(emitter, "emit", true);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
				new UnityRuntimeServices.MemberValueTypeChange(waterObject, "particleEmitter", emitter),
				new UnityRuntimeServices.MemberValueTypeChange(triggers, "fountain3", waterObject)});
			triggers = GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers");
			waterObject = UnityRuntimeServices.GetProperty(triggers, "fountain4");
			emitter = UnityRuntimeServices.GetProperty(waterObject, "particleEmitter");
			RuntimeServices.SetProperty(emitter, "emit", true);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
				new UnityRuntimeServices.MemberValueTypeChange(waterObject, "particleEmitter", emitter),
				new UnityRuntimeServices.MemberValueTypeChange(triggers, "fountain4", waterObject)});
			triggers = GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers");
			waterObject = UnityRuntimeServices.GetProperty(triggers, "fountain5");
			emitter = UnityRuntimeServices.GetProperty(waterObject, "particleEmitter");
			RuntimeServices.SetProperty(emitter, "emit", true);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
				new UnityRuntimeServices.MemberValueTypeChange(waterObject, "particleEmitter", emitter),
				new UnityRuntimeServices.MemberValueTypeChange(triggers, "fountain5", waterObject)});
			triggers = GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers");
			waterObject = UnityRuntimeServices.GetProperty(triggers, "waterfall1");
			emitter = UnityRuntimeServices.GetProperty(waterObject, "particleEmitter");
			RuntimeServices.SetProperty(emitter, "emit", true);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
				new UnityRuntimeServices.MemberValueTypeChange(waterObject, "particleEmitter", emitter),
				new UnityRuntimeServices.MemberValueTypeChange(triggers, "waterfall1", waterObject)});
			// waterRise is the member Level3Save checks, so setting it here keeps 3WaterLevel
			// saved on the next save; doOnce and check are set alongside it.
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers"), "waterRise", true);
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers"), "doOnce", true);
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers"), "check", true);
		}
		if (PlayerPrefs.GetInt("3Door") == 1)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("BullRush"), "doorBreaking", true);
		}
		if (PlayerPrefs.GetInt("3Water") == 1)
		{
			// Level3Save records 3Water when the switch's isFlowing is false, and the restore
			// expresses that as controlInt 1.
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Switch").GetComponent("Event_WaterControl"), "controlInt", 1);
		}
		if (PlayerPrefs.GetInt("3Chase") == 1)
		{
			// The chase resumes with its timers cleared: delay and seconds go to 0 and change to 1
			// before state is set to 1.
			RuntimeServices.SetProperty(GameObject.Find("Chase01").GetComponent("Level3Chase"), "delay", 0);
			RuntimeServices.SetProperty(GameObject.Find("Chase01").GetComponent("Level3Chase"), "change", 1);
			RuntimeServices.SetProperty(GameObject.Find("Chase01").GetComponent("Level3Chase"), "seconds", 0);
			RuntimeServices.SetProperty(GameObject.Find("Chase01").GetComponent("Level3Chase"), "state", 1);
		}
	}
	
	public virtual void Level4()
	{
		// validNumber counts restored valves. With 4Restaurant and 4Gift set and 4Candy not, it
		// ends at 2, and WaterLevel gets numValves 2 before Reload runs.
		int validNumber = 0;
		if (PlayerPrefs.GetInt("4Restaurant") == 1)
		{
			validNumber++;
			// Each restored valve is marked on, already used and not rotating, and gets its own
			// valve1, valve2 or valve3 member set.
			RuntimeServices.SetProperty(GameObject.Find("Valve1").GetComponent("ValveTurner"), "onOff", true);
			RuntimeServices.SetProperty(GameObject.Find("Valve1").GetComponent("ValveTurner"), "usedOnce", true);
			RuntimeServices.SetProperty(GameObject.Find("Valve1").GetComponent("ValveTurner"), "isValveRotating", false);
			RuntimeServices.SetProperty(GameObject.Find("Valve1").GetComponent("ValveTurner"), "valve1", true);
		}
		if (PlayerPrefs.GetInt("4Candy") == 1)
		{
			validNumber++;
			RuntimeServices.SetProperty(GameObject.Find("Valve2").GetComponent("ValveTurner"), "onOff", true);
			RuntimeServices.SetProperty(GameObject.Find("Valve2").GetComponent("ValveTurner"), "usedOnce", true);
			RuntimeServices.SetProperty(GameObject.Find("Valve2").GetComponent("ValveTurner"), "isValveRotating", false);
			RuntimeServices.SetProperty(GameObject.Find("Valve2").GetComponent("ValveTurner"), "valve2", true);
		}
		if (PlayerPrefs.GetInt("4Gift") == 1)
		{
			validNumber++;
			RuntimeServices.SetProperty(GameObject.Find("Valve3").GetComponent("ValveTurner"), "onOff", true);
			RuntimeServices.SetProperty(GameObject.Find("Valve3").GetComponent("ValveTurner"), "usedOnce", true);
			RuntimeServices.SetProperty(GameObject.Find("Valve3").GetComponent("ValveTurner"), "isValveRotating", false);
			RuntimeServices.SetProperty(GameObject.Find("Valve3").GetComponent("ValveTurner"), "valve3", true);
		}
		// With no valve restored, WaterLevel keeps its own numValves and Reload is not called.
		if (validNumber > 0)
		{
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("GameController").GetComponent("WaterLevel"), "numValves", validNumber);
			UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("GameController").GetComponent("WaterLevel"), "Reload", new object[0], typeof(MonoBehaviour));
		}
	}
	
	public virtual void Level5()
	{
	}
	
	public virtual void LevelSave()
	{
		// Uses the same five level names as LevelStart, so each save method pairs with the loader
		// that reads its flags.
		string levelName = PlayerPrefs.GetString("Level");
		if (levelName.Equals("Level1Real"))
		{
			Level1Save();
		}
		else if (levelName.Equals("Level2A"))
		{
			Level2Save();
		}
		else if (levelName.Equals("Level3Real"))
		{
			Level3Save();
		}
		else if (levelName.Equals("Level4RealNoSeriouslyThisOneIsIt"))
		{
			Level4Save();
		}
		else if (levelName.Equals("Level 5"))
		{
			Level5Save();
		}
	}
	
	public virtual void Level1Save()
	{
		// EqualityOperator compares the late-bound member value at run time. Any value other than
		// true leaves the flag as it was, because saves never write 0.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("LevelOneTriggers"), "lighting"), true))
		{
			PlayerPrefs.SetInt("1Lights", 1);
		}
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("BullRush"), "doorBreaking"), true))
		{
			PlayerPrefs.SetInt("1Door", 1);
		}
	}
	
	public virtual void Level2Save()
	{
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level2Triggers"), "catwalk"), true))
		{
			PlayerPrefs.SetInt("2Catwalk", 1);
		}
		// Any chase state other than 0 counts as started.
		if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.Find("Chase01").GetComponent("Chase"), "state"), 0))
		{
			PlayerPrefs.SetInt("2Chase", 1);
		}
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("BullRush"), "doorBreaking"), true))
		{
			PlayerPrefs.SetInt("2Door", 1);
		}
		// Only a state of exactly 1 counts here, unlike the chase checks.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("WaterLevel").GetComponent("IcicleStab"), "state"), 1))
		{
			PlayerPrefs.SetInt("2Water", 1);
		}
	}
	
	public virtual void Level3Save()
	{
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("Level3Triggers"), "waterRise"), true))
		{
			PlayerPrefs.SetInt("3WaterLevel", 1);
		}
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("BullRush"), "doorBreaking"), true))
		{
			PlayerPrefs.SetInt("3Door", 1);
		}
		// 3Water is recorded once the water has stopped flowing, meaning isFlowing is false.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Switch").GetComponent("Event_WaterControl"), "isFlowing"), false))
		{
			PlayerPrefs.SetInt("3Water", 1);
		}
		if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.Find("Chase01").GetComponent("Level3Chase"), "state"), 0))
		{
			PlayerPrefs.SetInt("3Chase", 1);
		}
	}
	
	public virtual void Level4Save()
	{
		// Valve1 maps to 4Restaurant, Valve2 to 4Candy and Valve3 to 4Gift, the same pairs Level4
		// restores.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.Find("Valve1").GetComponent("ValveTurner"), "onOff"), true))
		{
			PlayerPrefs.SetInt("4Restaurant", 1);
		}
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.Find("Valve2").GetComponent("ValveTurner"), "onOff"), true))
		{
			PlayerPrefs.SetInt("4Candy", 1);
		}
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.Find("Valve3").GetComponent("ValveTurner"), "onOff"), true))
		{
			PlayerPrefs.SetInt("4Gift", 1);
		}
	}
	
	public virtual void Level5Save()
	{
	}
	
	public virtual void Main()
	{
	}
}
