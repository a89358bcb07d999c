/*
 * Lets a player jump straight to a scene with a function key: each frame Update checks F1 to F5
 * and loads the matching named scene.
 */
using System;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class LevelJump : MonoBehaviour
{
    public LevelJump()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Only the lowest-numbered key pressed this frame counts, because each later check sits in
        // an else branch.
        if (Input.GetKeyDown(KeyCode.F1))
            Application.LoadLevel("Level1Real");
        else
            if (Input.GetKeyDown(KeyCode.F2))
            Application.LoadLevel("Level2A");
        else
                if (Input.GetKeyDown(KeyCode.F3))
            Application.LoadLevel("Level3Real");
        else
                    if (Input.GetKeyDown(KeyCode.F4))
            Application.LoadLevel("Level4RealNoSeriouslyThisOneIsIt");
        else
                        if (Input.GetKeyDown(KeyCode.F5))
            Application.LoadLevel("Level 5");
    }

    public virtual void Main()
    {
    }
}
