/*
 * Draws the main menu on a fixed 1920 by 1080 layout, scaled by the state manager's matrix,
 * whenever that manager's state is MAINMENU. Update moves currentSelection through 0 to 3 and
 * raises use for one frame on a confirm input, and OnGUI then treats the selected button as
 * pressed. Buttons 0, 1 and 3 pass option 1, 2 or 4 to HeatManagement_Menu, start its transition
 * and set choice so no later choice is taken; button 2 switches to OPTIONS. Start must run first
 * to find the state manager.
 */
using System;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class mainmenu : MonoBehaviour
{
    public Texture2D texture;
    private menustatemanager stateManager;
    public GUISkin skin;
    private string currentState;

    public bool @bool;

    private bool transition;
    private bool choice;
    public bool use;
    public int currentSelection;
    public bool joystickActive;

    public mainmenu()
    {
    }

    public virtual void OnGUI()
    {
        if (currentState == "MAINMENU")
        {
            // Four slots, one per button, indexed the same way as currentSelection.
            bool[] buttonPressed = new bool[4];
            GUI.matrix = stateManager.ResolutionTransformMatrix;
            
            GUI.skin = skin;
            GUI.Box(new Rect(0, 0, 1920, 1080), string.Empty);
            if (!transition)
            {
                GUI.DrawTexture(new Rect(0, 0, 1920, 1080), texture);
                buttonPressed[0] = GUI.Button(new Rect(474, 844, 261, 102), string.Empty, GUI.skin.GetStyle("style1"));
                buttonPressed[1] = GUI.Button(new Rect(793, 844, 274, 102), string.Empty, GUI.skin.GetStyle("style2"));
                buttonPressed[2] = GUI.Button(new Rect(1112, 844, 235, 102), string.Empty, GUI.skin.GetStyle("style3"));
                buttonPressed[3] = GUI.Button(new Rect(1430, 844, 162, 102), string.Empty, GUI.skin.GetStyle("style4"));
            }
            if (!choice)
            {
                // A keyboard or joystick confirm presses whichever button is selected, alongside
                // any mouse click.
                if (use)
                    buttonPressed[currentSelection] = true;
                if (buttonPressed[0])
                {
                    ((HeatManagement_Menu) gameObject.GetComponent("HeatManagement_Menu")).option = 1;
                    ((HeatManagement_Menu) gameObject.GetComponent("HeatManagement_Menu")).transition = true;
                    choice = true;
                }
                if (buttonPressed[1])
                {
                    ((HeatManagement_Menu) gameObject.GetComponent("HeatManagement_Menu")).option = 2;
                    ((HeatManagement_Menu) gameObject.GetComponent("HeatManagement_Menu")).transition = true;
                    choice = true;
                }
                if (buttonPressed[2])
                    stateManager.SetCurrentMenuState("OPTIONS");
                if (buttonPressed[3])
                {
                    ((HeatManagement_Menu) gameObject.GetComponent("HeatManagement_Menu")).option = 4;
                    ((HeatManagement_Menu) gameObject.GetComponent("HeatManagement_Menu")).transition = true;
                    choice = true;
                }
            }
        }
        // After a left click, logs the mouse position in screen and GUI coordinates once, then
        // clears the flag.
        if (@bool)
        {
            Vector2 Position = Input.mousePosition;
            GUI.BeginGroup(new Rect(10, 10, 100, 100));
            Vector2 posGUI = GUIUtility.ScreenToGUIPoint(Position);
            GUI.EndGroup();
            print("Screen: " + Position + " GUI: " + posGUI);
            @bool = false;
        }
    }

    public virtual void Start()
    {
        stateManager = (menustatemanager) GetComponent(typeof (menustatemanager));
    }

    public virtual void Update()
    {
        // Copied each frame so OnGUI sees the manager's current state.
        currentState = stateManager.currentMenuState;
        if (Input.GetMouseButtonDown(0))
            @bool = true;
        Screen.showCursor = true;
        float horizontal = Input.GetAxis("Horizontal");
        // use is true only on the frame Return or joystick button 0 goes down.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0))
            use = true;
        else
            if (!Input.GetKeyDown(KeyCode.Return) || !Input.GetKeyDown(KeyCode.JoystickButton0))
            use = false;
        // For the stick, joystickActive limits movement to one step per push: axis 0.7 moves the
        // selection once and sets joystickActive, and no further step comes until the axis returns
        // to 0.
        if (Input.GetKeyDown(KeyCode.RightArrow) || !(Input.GetAxis("Horizontal") <= 0) && !joystickActive)
        {
            currentSelection++;
            print(currentSelection);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || !(Input.GetAxis("Horizontal") >= 0) && !joystickActive)
        {
            currentSelection--;
            print(currentSelection);
        }
        if (horizontal != 0 && !joystickActive)
            joystickActive = true;
        else
            if (horizontal == 0 && joystickActive)
            joystickActive = false;
        // Wraps the selection: 4 becomes 0 and -1 becomes 3.
        if (currentSelection > 3)
            currentSelection = 0;
        if (currentSelection < 0)
            currentSelection = 3;
    }

    public virtual void Main()
    {
    }
}
