/*
 * Draws a row of music-category tabs for the level screen and writes the choice into the shared
 * GameController's category and track index, restarting playback through LevelController. Render
 * has three tabs: ambient, rhythm (which toggles a track list stacked above the tabs) and custom
 * (which stops the loop and opens the device media picker). RenderSimple has ambient plus three
 * fixed rhythm tracks and forces any other category back to ambient. Both are immediate-mode, so
 * they must be called from an OnGUI pass every frame; showSongList is the only state kept between
 * frames.
 */
using UnityEngine;

public class MusicSwitch {

	private GuiController gui;
	private GameController gameController;
	private LevelController levelController;
	/// <summary>
	/// Persists across frames; only the rhythm tab in Render toggles it, and the ambient and custom
	/// tabs clear it.
	/// </summary>
	private bool showSongList = false;
	
	// Use this for initialization
	public MusicSwitch(LevelGUI levelGui) {
		// The levelGui argument is not stored; all dependencies come from singletons, so
		// GameController and LevelController must exist before construction.
		gameController = GameController.GetInstance();
		levelController = LevelController.GetInstance();
		gui = gameController.gui;
	}
	
	public void Render() {
		Rect ambientRect = new Rect(0, Scale.H(270), Scale.W(107), Scale.H(40));
		Rect rythmRect = new Rect(Scale.W(107), Scale.H(270), Scale.W(107), Scale.H(40));
		Rect customRect = new Rect(Scale.W(214), Scale.H(270), Scale.W(107), Scale.H(40));
		
		string ambientStyle = "none";
		string rythmStyle = "none";
		string customStyle = "none";
		// Only the active category's tab gets the highlighted "BalkenButton" style; the rest use
		// "none".
		switch(gameController.category) {
			case SoundCat.Ambient :
					ambientStyle = "BalkenButton";
					break;
			case SoundCat.Rhythm :
					rythmStyle = "BalkenButton";
					break;
			case SoundCat.Custom :
					customStyle = "BalkenButton";
					break;
			default :
					break;
		}
		// The button is drawn with empty text and the label is drawn over the same rect
		// afterwards, so the text appears on top.
		if(GUI.Button(ambientRect, "", ambientStyle)) {
			MyMediaPlayer.mediaPlayerPause();
			gameController.category = SoundCat.Ambient;
			levelController.StartLoop();
			showSongList = false;
		}
		GUI.Label(ambientRect, SoundCat.Ambient.ToString(),  Scale.Style("Small", "Light", "Middle"));
		
		// Clicking rhythm while its list is open closes it again, because the flag is inverted
		// rather than set.
		if(GUI.Button(rythmRect, "", rythmStyle)) {
			MyMediaPlayer.mediaPlayerPause();
			gameController.category = SoundCat.Rhythm;
			levelController.StartLoop();
			showSongList = showSongList ? false : true;
		}
		GUI.Label(rythmRect, SoundCat.Rhythm.ToString(),  Scale.Style("Small", "Light", "Middle"));	
		
		if(GUI.Button(customRect, "", customStyle)) {
			gameController.category = SoundCat.Custom;
			showSongList = false;
            // Custom stops the built-in loop instead of restarting it, then hands playback to the
            // system media picker.
            levelController.loop.Stop();
			MyMediaPlayer.useApplicationMusicPlayer(false);
			MyMediaPlayer.showMediaPicker();
		}
		GUI.Label(customRect, SoundCat.Custom.ToString(),  Scale.Style("Small", "Light", "Middle"));
		
		// The list also depends on the category, so a category changed elsewhere hides it even
		// while showSongList is true.
		if(gameController.category == SoundCat.Rhythm && showSongList) {
			RenderSongList();
		}
	}
	
	private void RenderSongList() {
		for(int x=0; x<gui.rythmTracks.Length; x++) {	
			string buttonStyle = gameController.trackIndex == x ? "ButtonBlackActive" : "ButtonBlack";
			
			// Rows stack upward from the tabs: row 0 spans H(230) to H(270), where the tabs begin,
			// row 1 starts at H(190), row 2 at H(150).
			Rect buttonRect = new Rect(Scale.W(107), Scale.H(230) - Scale.H(40) * x, Scale.W(107), Scale.H(40));
			AudioClip track = gui.rythmTracks[x];
			
			if(GUI.Button(buttonRect, "", buttonStyle)) {
				gameController.trackIndex = x;
				levelController.StartLoop();
			}
			GUI.Label(buttonRect, track.name, Scale.Style("Small", "Light", "Middle"));
			// One-unit-high divider along the top edge of each row.
			GUI.DrawTexture(new Rect(Scale.W(107), Scale.H(230) - Scale.H(40) * x, Scale.W(107), Scale.H(1)), gui.trennlinieWeiss);
		}
	}
	
	/// <summary>
	/// Four tabs of width 80 fill the 320-unit design width.
	/// </summary>
	public void RenderSimple() {
		Rect ambientRect = new Rect(0, Scale.H(270), Scale.W(80), Scale.H(40));
		Rect rythm1Rect = new Rect(Scale.W(80), Scale.H(270), Scale.W(80), Scale.H(40));
		Rect rythm2Rect = new Rect(Scale.W(160), Scale.H(270), Scale.W(80), Scale.H(40));
		Rect rythm3Rect = new Rect(Scale.W(240), Scale.H(270), Scale.W(80), Scale.H(40));
		
		string ambientStyle = "none";
		string rythm1Style = "none";
		string rythm2Style = "none";
		string rythm3Style = "none";

		switch(gameController.category) {
		case SoundCat.Ambient :
						ambientStyle = "BalkenButton";
						break;
		case SoundCat.Rhythm :
						// A trackIndex outside 0 to 2 leaves no rhythm tab highlighted.
						if (gameController.trackIndex == 0) {
							rythm1Style = "BalkenButton";
						} else if (gameController.trackIndex == 1) {
							rythm2Style = "BalkenButton";
						} else if (gameController.trackIndex == 2) {
							rythm3Style = "BalkenButton";
						}
						break;
		case SoundCat.Custom :
		// Custom is not offered here, so it and any unknown category are switched to Ambient;
		// StartLoop is not called, so playback is not restarted by this.
		default : 
						gameController.category = SoundCat.Ambient;
						break;
		}
		if(GUI.Button(ambientRect, "", ambientStyle)) {
			gameController.category = SoundCat.Ambient;
			levelController.StartLoop();
		}
		GUI.Label(ambientRect, SoundCat.Ambient.ToString(),  Scale.Style("Small", "Light", "Middle"));
		
		if(GUI.Button(rythm1Rect, "", rythm1Style)) {
			gameController.category = SoundCat.Rhythm;
			gameController.trackIndex = 0;
			levelController.StartLoop();
		}
		// rythmTracks must hold at least three clips, because indices 0 to 2 are read directly.
		GUI.Label(rythm1Rect, gui.rythmTracks[0].name,  Scale.Style("Small", "Light", "Middle"));	
		
		if(GUI.Button(rythm2Rect, "", rythm2Style)) {
			gameController.category = SoundCat.Rhythm;
			gameController.trackIndex = 1;
			levelController.StartLoop();
		}
		GUI.Label(rythm2Rect, gui.rythmTracks[1].name,  Scale.Style("Small", "Light", "Middle"));	
		
		if(GUI.Button(rythm3Rect, "", rythm3Style)) {
			gameController.category = SoundCat.Rhythm;
			gameController.trackIndex = 2;
			levelController.StartLoop();
		}
		GUI.Label(rythm3Rect, gui.rythmTracks[2].name,  Scale.Style("Small", "Light", "Middle"));	
	}
}
