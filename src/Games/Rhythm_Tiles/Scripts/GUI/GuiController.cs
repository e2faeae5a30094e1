/*
 * Shows one GUI screen component at a time and keeps earlier screens on a stack, so closing a
 * screen brings back the one before it. After each scene load, every screen is turned off and one
 * is chosen by scene name. EnableGui turns all screens off, pushes the current screen, turns on
 * the new one and schedules its Init. DisableGui pops the previous screen and schedules its
 * Reactivate. The class also holds shared textures and sounds, draws a header bar and plays the
 * button click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuiController : MonoBehaviour
{
    #region public variables
    public Texture2D[] flags;
    public Texture2D hintergrundGrau;
    public Texture2D hintergrundWeiss;
    public Texture2D hintergrundSchwarz;
    public Texture2D trennlinieWeiss;
    public Texture2D trennlinieGrau;
    public Texture2D trennlinieSchwarz;
    public Texture2D garnetorLogoSmall;
    public Texture2D garnetorLogoBig;
    public Texture2D progressBar;
    public Texture2D fireCraftLogo;
    public Texture2D appStoreLogo;
    public Texture2D playIcon;
    public Texture2D optionsIcon;
    public Texture2D helpIcon;
    public Texture2D exitIcon;
    public Texture2D crysatlAchievementsIcon;
    public Texture2D crystalChallengeIcon;
    public Texture2D crystalLeaderboardIcon;
    public Texture2D lockIcon;
    public Texture2D doneIcon;
    public Texture2D pointIcon;
    public Texture2D levelPointIcon;
    public Texture2D pauseIcon;
    public Texture2D retryIcon;
    public Texture2D crystalIcon;
    public Texture2D garnetorIcon;
    public Texture2D badgeIcon;
    public Texture2D badgeIcon2;
    public Texture2D leaderboardIcon;
    public Texture2D soundOn;
    public Texture2D soundOff;

    public AudioClip buttonSound;
    public AudioClip endSoundGold;
    public AudioClip endSoundSilver;
    public AudioClip endSoundBronze;
    public AudioClip endSoundLoose;

    public AudioClip[] rythmTracks;
    public AudioClip[] ambientTracks;

    public GameController gc;
    public LevelController levelController;
    public GUISkin mainSkin;
    public Rect screen;
    public int width, height, x, y;



    #endregion
    #region public functions

    /// <summary>
    /// The instance is cached. The scene is searched on the first call, and again whenever the
    /// cached object has been destroyed, because Unity treats a destroyed object as false.
    /// </summary>
    public static GuiController GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(GuiController)) as GuiController;
        }
        return instance;
    }

    /// <summary>
    /// The list is built on first read from the six screen components on this GameObject. Building
    /// it also fills the per-screen fields, so code that uses those fields must read AllGuis first.
    /// This assignment also replaces whatever was set in the public levelGui field.
    /// </summary>
    public List<MonoBehaviour> AllGuis
    {
        get
        {
            if (allGuis == null)
            {
                allGuis = new List<MonoBehaviour>();
                startMenuGui = GetComponent<StartMenuGUI>();
                allGuis.Add(startMenuGui);
                langSelectorGui = GetComponent<LangSelectorGUI>();
                allGuis.Add(langSelectorGui);
                optionsGui = GetComponent<OptionsGUI>();
                allGuis.Add(optionsGui);
                selectorGui = GetComponent<SelectorGUI>();
                allGuis.Add(selectorGui);
                levelGui = GetComponent<LevelGUI>();
                allGuis.Add(levelGui);
                newsGui = GetComponent<NewsGUI>();
                allGuis.Add(newsGui);
            }
            return allGuis;
        }
    }

    public bool IsHidden
    {
        get
        {
            return isHidden;
        }
        set
        {
            isHidden = value;
        }
    }

    #endregion

    #region unity functions

    void Awake()
    {
        levelController = LevelController.GetInstance();
        backgroundGuis = new Stack(16);
        // The screen size is captured once here and is not updated if the screen is later resized.
        width = Screen.width;
        height = Screen.height;
    }

    void Start()
    {
    }

    /// <summary>
    /// A scene whose name matches none of these gets the level screen, but only when a
    /// LevelController exists. Otherwise no screen is enabled.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        // This comes first because it reads AllGuis, which fills selectorGui, startMenuGui and the
        // other fields used below.
        ResetAllGuis();
        if (Application.loadedLevelName == "Selector1")
        {
            EnableGui(selectorGui);
        }
        else if (Application.loadedLevelName == "StartMenu")
        {
            EnableGui(startMenuGui);
            gc.CheckLanguage();
        }
        else if (Application.loadedLevelName == "News")
        {
            EnableGui(newsGui);
        }
        else if (Application.loadedLevelName == "Options")
        {
            EnableGui(optionsGui);
        }
        else if(LevelController.GetInstance() != null)
        {
            EnableGui(levelGui);
        }
    }
    #endregion

    #region private functions
    void ResetAllGuis()
    {
        foreach (MonoBehaviour gui in AllGuis)
        {
            if (gui.enabled == true)
            {
                gui.enabled = false;
            }
        }
    }

    /// <summary>
    /// The outgoing screen is pushed already disabled and stays so until it is popped. The stack
    /// also survives scene loads, so the previous scene's screen ends up under the new one. For
    /// example, if the start menu is active and options is enabled, the start menu is pushed.
    /// Closing options then pops it and reactivates it.
    /// </summary>
    public void EnableGui(MonoBehaviour guiScript)
    {
        ResetAllGuis();

        if (activeGui != null)
        {
            backgroundGuis.Push(activeGui);
        }

        activeGui = guiScript;
        guiScript.enabled = true;
        // Invoke with a zero delay schedules Init for a later frame rather than calling it
        // directly.
        guiScript.Invoke("Init", 0);
    }

    /// <summary>
    /// activeGui is cleared before the pop. If the stack is empty, no screen is left active.
    /// </summary>
    public void DisableGui(MonoBehaviour guiScript)
    {
        guiScript.enabled = false;
        activeGui = null;

        if (backgroundGuis.Count > 0)
        {
            activeGui = backgroundGuis.Pop() as MonoBehaviour;
            activeGui.enabled = true;
            activeGui.Invoke("Reactivate", 0);
        }
    }

    public void EnableGui(string guiName)
    {
        MonoBehaviour guiScript = null;
        foreach (MonoBehaviour gui in AllGuis)
        {
            // A component's ToString gives "ObjectName (TypeName)". So the match needs this
            // GameObject to be named GuiController and guiName to be a class name such as
            // OptionsGUI. If several screens match, the last one wins.
            if (gui.ToString() == "GuiController (" + guiName + ")")
            {
                guiScript = gui;
            }
        }
        if (guiScript == null)
        {
            Debug.LogError("No Script with name " + guiName);
        }
        EnableGui(guiScript);
    }

    public void DisableGui(string guiName)
    {
        MonoBehaviour guiScript = null;
        foreach (MonoBehaviour gui in AllGuis)
        {
            if (gui.ToString() == "GuiController (" + guiName + ")")
            {
                guiScript = gui;
            }
        }
        DisableGui(guiScript);
    }

    public void RenderHeaderBackground()
    {
        // The 2-pixel line sits at y 40 to 42, just below the 40-pixel grey bar, so the two never
        // overlap.
        GUI.DrawTexture(new Rect(0, 40, Screen.width, 2), trennlinieSchwarz);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, 40), hintergrundGrau);
    }

    public void OnButtonPressed()
    {
        // The clip plays at this object's position, at the volume returned by gc.
        AudioSource.PlayClipAtPoint(buttonSound, this.transform.position, gc.GetSoundVolume());
    }
    #endregion

    #region private variables
    List<MonoBehaviour> allGuis;
    bool isHidden = false;
    MonoBehaviour activeGui;
    /// <summary>
    /// Holds the screens displaced by EnableGui, most recent on top.
    /// </summary>
    Stack backgroundGuis;
    StartMenuGUI startMenuGui;
    LangSelectorGUI langSelectorGui;
    OptionsGUI optionsGui;
    SelectorGUI selectorGui;
    NewsGUI newsGui;
    public LevelGUI levelGui;


    static GuiController instance;
    #endregion
}
