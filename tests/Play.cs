// Starts the program as a player would, with PlayerPrefs of its own, and drives it with the program's commands.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
			screen += Host.Screen();
		}
		Assert.DoesNotContain("exception:", screen);
		return screen;
	}

	// From the first start to the start menu, English chosen.
	public string ToStartMenu() {
		return Do("wait 3", "tap 160 190");
	}

	// Quits as the player does and starts the program again on the same PlayerPrefs.
	public void Restart() {
		Do("quit");
		Host.Boot(prefs);
	}

	public void Dispose() {
		File.Delete(prefs);
	}
}
