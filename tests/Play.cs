// Starts the program as a player would, with PlayerPrefs of its own, and drives it with the program's commands.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Host and Settings are shared statics, so tests run one at a time. Each Play gets a fresh prefs
/// file in the temp folder, deleted on Dispose.
/// </summary>
public sealed class Play : IDisposable {
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	public Play() {
		Host.Boot(prefs);
	}

	// Runs the commands and gives what the screen showed after the last; no script may have thrown.
	public string Do(params string[] commands) {
		string screen = string.Empty;
		foreach (string command in commands) {
			Host.Execute(command);
			// Screens are appended, not replaced, so an assertion matches anything shown during
			// any of the commands.
			screen += Host.Screen();
		}
		// The check covers every command's output, not only the last.
		Assert.DoesNotContain("exception:", screen);
		return screen;
	}

	// From the first start to the start menu, English chosen.
	public string ToStartMenu() {
		return Do("wait 3", "tap 160 190");
	}

	// From the start menu through the selector and the first story to level 1's start screen.
	public string ToLevelOne() {
		return Do("tap 193 366", "wait 1", "tap 32 71", "wait 1", "tap 160 240", "wait 1");
	}

	// From a level's start screen: play, the ball onto the first spoing, launched with a tilt right onto the second,
	// then from there into the goal; the end screen follows.
	public string Win(float waitOnTheFirstSpoing) {
		return Do("tap 160 339", "wait 1", "tap 160 400", "wait " + waitOnTheFirstSpoing, "drag 160 240 160 330",
			"tilt 0.5", "wait 1.4", "tilt 0", "wait 2", "drag 164 226 164 316", "wait 4");
	}

	// Quits as the player does and starts the program again on the same PlayerPrefs.
	public void Restart() {
		Do("quit");
		// Booting on the same file keeps what the run saved.
		Host.Boot(prefs);
	}

	// Starts again as the Lite build for the test; the setting is put back after.
	public void AsLite(Action test) {
		Settings.Lite = true;
		try {
			Restart();
			test();
		} finally {
			// Reset in finally so a failed assertion cannot leave the Lite setting on for the next
			// test.
			Settings.Lite = false;
		}
	}

	public void Dispose() {
		File.Delete(prefs);
	}
}
