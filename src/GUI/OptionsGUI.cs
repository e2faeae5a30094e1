/*
 * Draws the options screen: a header bar with an exit button, music and sound volume sliders bound
 * directly to the game controller, and buttons for help, credits and resetting hints. Resetting
 * hints takes two steps: setting showConfirm replaces the panel with a window drawn by
 * ConfirmReset, whose yes button calls ResetState and whose yes and no buttons both return to the
 * panel. OnGUI reads gui, so Init must have run first.
 */
using UnityEngine;

public class OptionsGUI : MonoBehaviour {
	
	/// <summary>
	/// When true, the confirmation window is drawn instead of the options panel.
	/// </summary>
	private bool showConfirm = false;
	
	private GuiController gui;
	
	/// <summary>
	/// Must run before the first OnGUI call, otherwise gui is null there.
	/// </summary>
	private void Init() {
		gui = GuiController.GetInstance();
		SetFlag();
	}
	
	private void SetFlag() {
    }

    private void OnGUI() {
		// While the GUI controller reports hidden, nothing is drawn and no input is handled.
		if(gui.IsHidden) return;
		
		GUI.skin = gui.mainSkin;
		// The thumb size is set on the shared skin every frame so it follows the current screen
		// size.
		GUI.skin.horizontalSliderThumb.fixedHeight = Scale.H(20);
		GUI.skin.horizontalSliderThumb.fixedWidth = Scale.W(20);
		
		
		// Balkenanzeige und Exit Button
		GUI.DrawTexture(new Rect(0, 0, gui.width, Scale.H(40)), gui.hintergrundGrau);
		GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		
		// Clearing showConfirm means the screen reopens on the panel rather than on the dialog.
		if(GUI.Button(new Rect(Scale.H(5), Scale.W(5), Scale.H(30), Scale.H(30)), gui.exitIcon, "SmallButton")) {
			showConfirm = false;
			gui.OnButtonPressed();
			gui.DisableGui(this);
		}
		
		if(!showConfirm) {
			// Background		
			GUI.DrawTexture(new Rect(0, Scale.H(70), gui.width, Scale.H(270)), gui.hintergrundGrau);
			
			// Options Header
			GUI.Label(new Rect(0, Scale.H(52), gui.width, Scale.H(75)), Loca.Text("options"), Scale.Style("Big", "Bold", "Middle"));
			
			// Music
			GUI.Label(new Rect(Scale.W(10), Scale.H(120), Scale.W(200), Scale.H(40)), Loca.Text("music"), Scale.Style("Small", "Light", "Left"));
			// The slider returns the current value while untouched, so assigning it back every
			// frame keeps the volume in 0 to 1 and changes it only when dragged; the track runs
			// from 40% of the width to 20 design units short of the right edge.
			gui.gc.musicVolume = GUI.HorizontalSlider(new Rect((gui.width * 0.4f) , Scale.H(135), gui.width * 0.6f - Scale.W(20), Scale.H(20)), gui.gc.musicVolume, 0, 1);
			
			// SoundEffects
			GUI.Label(new Rect(Scale.W(10), Scale.H(170), Scale.W(200), Scale.H(40)), Loca.Text("sound"), Scale.Style("Small", "Light", "Left"));
			gui.gc.soundVolume = GUI.HorizontalSlider(new Rect((gui.width * 0.4f), Scale.H(185), gui.width * 0.6f - Scale.W(20), Scale.H(20)), gui.gc.soundVolume, 0, 1);
			
			// How To Play
			if(GUI.Button(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
				gui.OnButtonPressed();
				gui.gc.LoadHelp();
			}
			GUI.Label(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), Loca.Text("howToPlay"), Scale.Style("Big", "Light", "Middle"));
			
			// Credits
			if(GUI.Button(new Rect(0, Scale.H(260), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
				gui.OnButtonPressed();
				gui.gc.LoadCredits();
			}
			GUI.Label(new Rect(0, Scale.H(260), gui.width, Scale.H(40)), Loca.Text("credits"), Scale.Style("Big", "Light", "Middle"));
			
			// First Glance Again
			if(GUI.Button(new Rect(0, Scale.H(300), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
				gui.OnButtonPressed();
				showConfirm = true;
			}
			GUI.Label(new Rect(0, Scale.H(300), gui.width, Scale.H(40)), Loca.Text("showHintsAgain"), Scale.Style("Big", "Light", "Middle"));
			
			// Linien
			GUI.DrawTexture(new Rect(0, Scale.H(70), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			// Dividers are drawn last so they sit over the buttons, marking each button's top and
			// bottom edge from 220 to 340.
			GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			GUI.DrawTexture(new Rect(0, Scale.H(220), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			GUI.DrawTexture(new Rect(0, Scale.H(260), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			GUI.DrawTexture(new Rect(0, Scale.H(300), gui.width, Scale.H(1)), gui.trennlinieWeiss);
			GUI.DrawTexture(new Rect(0, Scale.H(340), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		} else {
			// Window id 1 covers the GUI area and calls ConfirmReset to draw its contents, whose
			// coordinates are relative to the window's origin.
			GUI.Window(1, new Rect(gui.x, gui.y, gui.width, gui.height), ConfirmReset, string.Empty, Scale.Style("Small", "Light", "Left"));
		}
	}
	
	private void ConfirmReset(int windowId) {
		GUI.DrawTexture(new Rect(0, Scale.H(120), gui.width, Scale.H(200)), gui.hintergrundGrau);
		GUI.DrawTexture(new Rect(0, Scale.H(120), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(160), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.Label(new Rect(0, Scale.H(120), gui.width, Scale.H(40)), Loca.Text("showHintsAgain"), Scale.Style("Big", "Bold", "Middle"));
		GUI.Label(new Rect(Scale.H(20), Scale.H(130), gui.width - Scale.H(20), Scale.H(120)), Loca.Text("confirm reset hints"), Scale.Style("Small", "Light", "Left"));
		
		// The dialog is closed before ResetState runs.
		if(GUI.Button(new Rect(0, Scale.H(240), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
			gui.OnButtonPressed();
			showConfirm = false;
			gui.gc.ResetState();
		}
		GUI.Label(new Rect(0, Scale.H(240), gui.width, Scale.H(40)), Loca.Text("yes"), Scale.Style("Big", "Light", "Middle"));
		
		if(GUI.Button(new Rect(0, Scale.H(280), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {
			gui.OnButtonPressed();
			showConfirm = false;
		}
		GUI.Label(new Rect(0, Scale.H(280), gui.width, Scale.H(40)), Loca.Text("no"), Scale.Style("Big", "Light", "Middle"));
		
		GUI.DrawTexture(new Rect(0, Scale.H(240), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(280), gui.width, Scale.H(1)), gui.trennlinieWeiss);
		GUI.DrawTexture(new Rect(0, Scale.H(320), gui.width, Scale.H(1)), gui.trennlinieWeiss);
	}
}
