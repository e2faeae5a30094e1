/*
 * Checks the boot order of logo, splash and start menu, the start menu buttons and FPS text, and
 * that mistyped commands are answered without stopping the game.
 */
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void TheStartShowsTheLogoThenTheSplashThenTheStartMenu() {
		using (var play = new Play()) {
			string screen = play.Do("wait 3");
			// The scene headers must appear in this order in the gathered screen text.
			Assert.True(screen.IndexOf("== PreLoader") < screen.IndexOf("== SplashScreen"));
			Assert.True(screen.IndexOf("== SplashScreen") < screen.IndexOf("== StartMenu"));
			screen = play.Do("tap 160 190");
			Assert.Equal("StartMenu", Application.loadedLevelName);
			foreach (string button in new[] { "exitIcon", "garnetorIcon", "playIcon", "optionsIcon" }) {
				Assert.Contains("Button '" + button + "'", screen);
			}
			Assert.Contains("text 'FPS: 50.00'", screen);
		}
	}

	[Fact]
	public void AMistypedCommandIsAnsweredAndTheGameGoesOn() {
		using (var play = new Play()) {
			// Each malformed command is echoed back as unknown, and the boot still reaches the
			// start menu.
			foreach (string line in new[] { "tap 160", "wait x", "jump" }) {
				Assert.Contains("unknown command: " + line, play.Do(line));
			}
			Assert.Contains("== StartMenu", play.Do("wait 3"));
		}
	}
}
