/*
 * Draws a full-screen language picker with Unity's immediate-mode GUI: background, separator
 * lines, logo, headline and a column of flag buttons. Pressing a flag notifies the controller,
 * sets the language by that flag's index and disables this screen.
 */
using UnityEngine;

public class LangSelectorGUI : MonoBehaviour
{
    private GuiController gui;

    /// <summary>
    /// OnGUI reads gui without a null check, so this must run before the first GUI pass.
    /// </summary>
    private void Init()
    {
        gui = GuiController.GetInstance();
    }

    private void OnGUI()
    {
        if (gui.IsHidden)
        {
            return;
        }
        GUI.skin = gui.mainSkin;
        //Background
        GUI.DrawTexture(new Rect(0, 0, gui.width, gui.height), gui.trennlinieSchwarz);
        //Headline Separator
        GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(1)), gui.trennlinieWeiss);

        //Language Selector
        GUI.DrawTexture(new Rect(0, Scale.H(150), gui.width, Scale.H(1)), gui.trennlinieWeiss);

        //Footnote Separator
        GUI.DrawTexture(new Rect(0, Scale.H(368), gui.width, Scale.H(1)), gui.trennlinieWeiss);

        // Logo
        GUI.Box(new Rect(0, Scale.H(372), gui.width, Scale.H(40)), gui.garnetorLogoSmall, "none");

        // Headline
        GUI.Label(new Rect(0, Scale.H(110), gui.width, Scale.H(40)), Loca.Text("select language"), Scale.Style("Big", "Bold", "Middle"));

        // Starts at 1, so flags[0] gets no button. Button tops are 120 + i*50 scaled: i=1 gives
        // 170, i=2 gives 220.
        for(int i = 1; i < gui.flags.Length; i++)
        {
            if (GUI.Button(new Rect(gui.width / 2 - Scale.W(20), Scale.H(120) + i*Scale.H(50), Scale.H(40), Scale.H(40)), gui.flags[i], "FlagButton"))
            {
                gui.OnButtonPressed();
                // The flag's array index is passed as the language index.
                gui.gc.SetLanguage(i);
                gui.DisableGui(this);
            }
        }
    }


    void SelectLanguageWindow(int windowId)
    {
    }
}
