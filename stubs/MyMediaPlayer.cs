// Stand-in for MyMediaPlayer, the device's music player plug-in: keeps its state, plays no audio.
using UnityEngine;

public static class MyMediaPlayer {
	public static bool playing;
	public static bool applicationMusicPlayer = true;
	public static bool pickerShown;

	public static void mediaPlayerPlay() {
		playing = true;
		Engine.Output.Add("media player: plays");
	}

	public static void mediaPlayerPause() {
		playing = false;
		Engine.Output.Add("media player: pauses");
	}

	public static void useApplicationMusicPlayer(bool use) { applicationMusicPlayer = use; }

	public static void showMediaPicker() {
		pickerShown = true;
		Engine.Output.Add("media player: shows the media picker");
	}
}
