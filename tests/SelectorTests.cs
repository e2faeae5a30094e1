/*
 * Checks that the selector loads level 1 through its story only on the first visit, refuses a
 * locked pack, and that StartLevel and ContinueLevel pick the right scene.
 */
using UnityEngine;
using Xunit;

public class SelectorTests {
	[Fact]
	public void TheFirstTapOnLevelOneShowsItsStoryThenTheLevel() {
		using (var play = new Play()) {
			play.ToStartMenu();
			string screen = play.Do("tap 193 366", "wait 1");
			// A fresh player shows 0 xp and player level 1.
			Assert.Contains("Label '0' [285,5", screen);
			Assert.Contains("Label 'Level 1' [150,5", screen);
			Assert.Contains("Label 'Loading Cellar - Dungeon 1'", play.Do("tap 32 71"));
			Assert.Contains("Texture 'picture'", play.Do("wait 1"));
			Assert.Equal("Story1", Application.loadedLevelName);
			play.Do("tap 160 240", "wait 0.1");
			Assert.Equal("Level1", Application.loadedLevelName);
			// Back and a second tap on level 1 loads the level without the story.
			play.Do("tap 25 19", "wait 1", "tap 32 71", "wait 1");
			Assert.Equal("Level1", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ALockedPackDoesNotLoadAndItsGateShowsWhatItNeeds() {
		using (var play = new Play()) {
			play.ToStartMenu();
			string screen = play.Do("tap 193 366", "wait 1");
			Assert.Contains("text 'Level 5'", screen);
			Assert.Contains("text 'Points 15'", screen);
			play.Do("tap 32 157", "wait 1");
			Assert.Equal("Selector1", Application.loadedLevelName);
			// The pattern gives -1 when no SelectorController exists, so only a found selector
			// with loadingLevel 0 passes.
			Assert.Equal(0, Object.FindObjectOfType(typeof(SelectorController)) is SelectorController s ? s.loadingLevel : -1);
			play.Do("tap 20 20", "wait 1");
			Assert.Equal("StartMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void StartLevelAndContinueLevelLoadThroughTheSelector() {
		using (var play = new Play()) {
			play.ToStartMenu();
			GameController game = GameController.GetInstance();
			game.StartLevel(3);
			play.Do("wait 1");
			Assert.Equal("Level3", Application.loadedLevelName);
			// With no progress, ContinueLevel goes to the first story.
			game.ContinueLevel();
			play.Do("wait 1");
			Assert.Equal("Story1", Application.loadedLevelName);

			Player player = game.playerManager.Player;
			// With a level 50 time, player level 20 and 80 points, ContinueLevel goes straight to
			// Level50.
			player.LevelTimes.Add(50, new LevelTime { Level = 50, Time = 60 });
			player.Level = 20;
			player.LevelPointsSum = 80;
			game.ContinueLevel();
			play.Do("wait 1");
			Assert.Equal("Level50", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheLiteSelectorAsksToBuyTheFullVersion() {
		using (var play = new Play()) {
			play.AsLite(() => {
				play.ToStartMenu();
				play.Do("tap 193 345", "wait 1");
				Assert.Contains("Label 'Get all 50 dungeons in the full version.'", play.Do("tap 160 460", "wait 0.1"));
			});
		}
	}
}
