/*
 * Keeps the menu state as a string that the menu scripts read each frame and change through
 * SetCurrentMenuState. Also builds the scale matrix they assign to GUI.matrix, so layouts authored
 * at 1920x1080 fit the screen. Start sets "MAINMENU" and the first matrix, and Update rebuilds it.
 */
using System;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class menustatemanager : MonoBehaviour
{
    public string currentMenuState;
    private string optionsMenuState = "OPTIONS";
    private string continueMenuState = "CONTINUE";
    private string loadingMenuState = "LOAD";
    private string startGameState = "START";
    private mainmenu mainMenuScript;
    private optionsmenu optionsMenuScript;
    private Vector3 scale;
    private float lowResX;
    private float lowResY;
    public Matrix4x4 ResolutionTransformMatrix;
    
    public virtual void Start()
    {
        currentMenuState = "MAINMENU";
        lowResX = 1920;
        lowResY = 1080;
        // Scale relative to 1920x1080; for example, a 1280x720 screen gives 0.667 on both axes.
        scale.x = (float) Screen.width/lowResX;
        scale.y = (float) Screen.height/lowResY;
        scale.z = 1;
        // Zero translation and identity rotation leave a pure scale, so a GUI point maps to the
        // screen by multiplying x and y only.
        ResolutionTransformMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        mainMenuScript = (mainmenu) GetComponent(typeof (mainmenu));
        optionsMenuScript = (optionsmenu) GetComponent(typeof (optionsmenu));
    }

    /// <summary>
    /// Any string is accepted unchecked; the main and options menus draw only while it equals their
    /// own name.
    /// </summary>
    public virtual void SetCurrentMenuState(string state)
    {
        currentMenuState = state;
    }

    public virtual void Update()
    {
        // Recomputed every frame so that resolution changes take effect straight away.
        scale.x = (float) Screen.width/lowResX;
        scale.y = (float) Screen.height/lowResY;
        scale.z = 1;
        ResolutionTransformMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
    }

    public virtual void Main()
    {
    }
}
