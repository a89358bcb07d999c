/*
 * Draws a credits screen whenever the shared menu state is "OPTIONS": image panels plus a back
 * button that sets the state to backButtonState. Start records vsync, antialiasing, fullscreen,
 * screen size, anisotropic filtering and quality level in paired current and old fields, and
 * builds a combo box of the supported resolutions. ConfirmationWindow, shaped as a GUI window
 * callback, either makes the current values the new baseline or reapplies the old ones. Update
 * copies the manager's state each frame for OnGUI to test.
 */
using System;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class optionsmenu : MonoBehaviour
{
    public GUISkin skin;
    private menustatemanager stateManager;
    private string currentState;
    private Resolution[] resolutions;
    private GUIContent[] resolutionSelectionList;
    private bool oldFullScreenSetting;
    private bool fullScreen;
    private bool bConfirmationWindow;
    private ComboBox comboBoxControl;
    /// <summary>
    /// These hold boxed values, so Cancel turns them back with Convert.ToInt32 or a cast to
    /// AnisotropicFiltering; each must keep the type it was captured with, or the cast throws.
    /// </summary>
    private object oldAnisotropicFilterSetting;
    private object anisotropicFilterSetting;
    private object oldVerticalSyncSettings;
    private object verticalSyncSettings;
    private Resolution oldResolution;
    private object oldQualitySettings;
    /// <summary>
    /// Holds the four allowed sample counts; aliasArrayPointer and oldAntiAliasPointer index into
    /// it, so both must stay within 0 to 3.
    /// </summary>
    private int[] AntiAliasSettings = new int[4];
    private int oldAntiAliasPointer;
    private int aliasArrayPointer;
    /// <summary>
    /// The state the Back button switches to, settable per instance; "UNPAUSE" also triggers the
    /// Pause reset in OnGUI.
    /// </summary>
    public string backButtonState = "MAINMENU";
    public Texture2D programmers;
    public Texture2D artists;
    public Texture2D audios;
    public Texture2D design;
    public Texture2D producers;
    public Texture2D specialThanks;
    public Texture2D back;

    public optionsmenu()
    {
    }

    public virtual void Start()
    {
        // Each setting is captured twice, as current and as old, so Cancel can restore the old
        // values.
        verticalSyncSettings = QualitySettings.vSyncCount;
        oldVerticalSyncSettings = QualitySettings.vSyncCount;
        AntiAliasSettings[0] = 0;
        AntiAliasSettings[1] = 2;
        AntiAliasSettings[2] = 4;
        AntiAliasSettings[3] = 8;
        int a = 0;
        // Maps the current antialiasing level to an index into {0,2,4,8}; if none matches, the
        // index stays 0.
        for (; a < AntiAliasSettings.Length; a++)
            if (QualitySettings.antiAliasing == AntiAliasSettings[a])
            {
                aliasArrayPointer = a;
                oldAntiAliasPointer = a;
            }
        fullScreen = Screen.fullScreen;
        oldFullScreenSetting = Screen.fullScreen;
        bConfirmationWindow = false;
        stateManager = (menustatemanager) GetComponent(typeof (menustatemanager));
        resolutions = Screen.resolutions;
        resolutionSelectionList = new GUIContent[resolutions.Length];
        GUIStyle listStyle = new GUIStyle();
        a = 0;
        for (; a < resolutionSelectionList.Length; a++)
            resolutionSelectionList[a] = new GUIContent(resolutions[a].width + "x" + resolutions[a].height);
        // The combo box starts on the first resolution, so the screen must report at least one
        // resolution.
        comboBoxControl = new ComboBox(new Rect(412, 200, 100, 20), resolutionSelectionList[0], resolutionSelectionList,
            "button", "box", listStyle);
        // The baseline is the current screen size, which need not be one of the listed
        // resolutions.
        oldResolution.width = Screen.width;
        oldResolution.height = Screen.height;
        oldAnisotropicFilterSetting = QualitySettings.anisotropicFiltering;
        // Ok does not refresh this value, so a Cancel after an Ok restores the quality level read
        // here in Start.
        oldQualitySettings = QualitySettings.GetQualityLevel();
    }

    public virtual void OnGUI()
    {
        if (this.currentState == "OPTIONS")
        {
            GUI.matrix = this.stateManager.ResolutionTransformMatrix;
            GUI.Box(new Rect(0, 0, 1920, 1080), "Credits");
            // Button and texture rects are in 1920x1080 units and are scaled through the manager's
            // matrix set just above.
            if (GUI.Button(new Rect(100, 1000, 128, 68), this.back))
            {
                this.stateManager.SetCurrentMenuState(this.backButtonState);
                // Leaving back into UNPAUSE also clears the Pause options flag.
                if (this.stateManager.currentMenuState == "UNPAUSE")
                    ((Pause) this.gameObject.GetComponent(typeof (Pause))).options = false;
            }
            GUI.DrawTexture(new Rect(100, 115, 356, 584), this.audios);
            GUI.DrawTexture(new Rect(525, 115, 360, 392), this.design);
            GUI.DrawTexture(new Rect(1000, 115, 407, 491), this.programmers);
            GUI.DrawTexture(new Rect(1000, 675, 363, 303), this.producers);
            GUI.DrawTexture(new Rect(1500, 115, 371, 869), this.artists);
            GUI.DrawTexture(new Rect(525, 675, 363, 207), this.specialThanks);
        }
    }

    public virtual void ConfirmationWindow(int windowID)
    {
        if (GUI.Button(new Rect(10, 20, 100, 20), "Ok"))
        {
            bConfirmationWindow = false;
            // Ok commits the current values as the new baseline for a later Cancel.
            oldAntiAliasPointer = aliasArrayPointer;
            oldResolution.width = Screen.width;
            oldResolution.height = Screen.height;
            oldAnisotropicFilterSetting = QualitySettings.anisotropicFiltering;
            oldVerticalSyncSettings = QualitySettings.vSyncCount;
            oldFullScreenSetting = Screen.fullScreen;
        }
        if (GUI.Button(new Rect(110, 20, 100, 20), "Cancel"))
        {
            bConfirmationWindow = false;
            // Cancel reapplies every stored old setting, including the screen resolution.
            fullScreen = oldFullScreenSetting;
            // The pointer maps back to a sample count; for example, an old pointer of 2 restores
            // 4x antialiasing.
            QualitySettings.antiAliasing = AntiAliasSettings[oldAntiAliasPointer];
            QualitySettings.SetQualityLevel(Convert.ToInt32(oldQualitySettings));
            QualitySettings.vSyncCount = Convert.ToInt32(oldVerticalSyncSettings);
            QualitySettings.anisotropicFiltering = (AnisotropicFiltering) oldAnisotropicFilterSetting;
            // fullScreen was just reset to the old flag, so the old windowed or fullscreen mode
            // comes back together with the old size.
            Screen.SetResolution(oldResolution.width, oldResolution.height, fullScreen);
        }
    }

    public virtual void Update()
    {
        currentState = this.stateManager.currentMenuState;
    }

    public virtual void Main()
    {
    }
}
