/*
 * Plays whole runs with Play.Win and checks the end screen, the sounds and what is written to
 * PlayerPrefs: record times, xp and achievements. Progress is set up by writing PlayerPrefs and
 * then restarting, so a fresh boot reads them. Win's argument is how long the ball waits on the
 * first spoing, so 2 makes a quick run and 25 one slower than the level's 00:24 minimum. The last
 * test calls the User and Config mappers directly on hand-built Hashtables.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class ResultTests {
	[Fact]
	public void ARunEndsOnTheEndScreenAndTheNextStartShowsTheRecord() {
		using (var play = new Play()) {
			play.ToStartMenu();
			play.ToLevelOne();
			// A quick run earns silver, the DungeonPerfect_1 achievement, 2 xp and a new record.
			string screen = play.Win(2);
			Assert.Contains("particles: particles_", screen);
			Assert.Contains("sound: endSoundSilver", screen);
			Assert.Equal("DungeonPerfect_1", PlayerPrefs.GetString("PlayerAchievements", ""));
			Assert.Equal(2, PlayerPrefs.GetInt("player.xp", 0));
			Assert.Contains("Label 'New record'", screen);
			Assert.Contains("Label '+ 2 XP'", screen);
			Assert.Contains("Label 'next 8'", screen);
			play.Restart();
			play.Do("wait 3");
			screen = play.Do("tap 193 366", "wait 1");
			// After restart the selector shows the 2 xp at the top right.
			Assert.Contains("Label '2' [285,5", screen);
			GameController.GetInstance().LoadDungeon(1);
			screen = play.Do("wait 1");
			Assert.Contains("Label 'Record'", screen);
			// The start screen now shows the record of the first run.
			Assert.Contains("Label '00:04.19'", screen);
			Assert.Contains("Label 'Your time'", play.Win(2));
		}
	}

	[Fact]
	public void ASlowRunGetsTheTryAgainDialogAndNoNextLevel() {
		using (var play = new Play()) {
			play.ToStartMenu();
			play.ToLevelOne();
			// Waiting 25 s exceeds the 00:24 minimum, so the end dialog asks to try again and no
			// next level button shows after it closes.
			string screen = play.Win(25);
			Assert.Contains("Label 'Min. time'", screen);
			Assert.Contains("Label 'Reach the dungeon within 00:24 to open the next one.'", screen);
			Assert.Contains("sound: endSoundLoose", screen);
			Assert.DoesNotContain("Button 'playIcon' [210,250", play.Do("tap 160 320", "wait 0.1"));
		}
	}

	[Fact]
	public void TheEndScreenRetriesGoesToTheSelectorAndToTheNextLevel() {
		using (var play = new Play()) {
			play.ToStartMenu();
			play.ToLevelOne();
			play.Win(2);
			play.Do("tap 160 275", "wait 1");
			Assert.Equal("Level1", Application.loadedLevelName);
			play.Win(2);
			Assert.Contains("Label 'Loading Dungeon 2'", play.Do("tap 235 275"));
			Assert.Equal("Level2", Application.loadedLevelName);
			play.Win(2);
			play.Do("tap 85 275", "wait 1");
			Assert.Equal("Selector1", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ALockedNextPackShowsTheGateDialogAndTheLiteBuildStopsAtLevelTen() {
		using (var play = new Play()) {
			play.ToStartMenu();
			// Winning the level reached by this selector tap meets the locked next pack, which a
			// fresh player cannot open.
			play.Do("tap 193 366", "wait 1", "tap 288 114", "wait 1");
			string screen = play.Win(2);
			Assert.Contains("Label 'Gate locked'", screen);
			Assert.Contains("Label 'You need player level 5 and 15 points to open the next gate.'", screen);
			Assert.DoesNotContain("Button 'playIcon' [210,250", play.Do("tap 160 320", "wait 0.1"));
		}
		using (var play = new Play()) {
			play.AsLite(() => {
				play.ToStartMenu();
				// In the Lite build the play button sits at 345; the same run shows neither the
				// gate nor a next button.
				play.Do("tap 193 345", "wait 1", "tap 288 114", "wait 1");
				string screen = play.Win(2);
				Assert.DoesNotContain("Gate locked", screen);
				Assert.DoesNotContain("Button 'playIcon' [210,250", screen);
			});
		}
	}

	[Fact]
	public void AfterTheLastLevelComesTheLastStoryThenTheStartMenu() {
		using (var play = new Play()) {
			// Every level time and 5000 xp are preset so that level 50 opens; next after it leads
			// to Story6 and then to the start menu.
			for (int level = 1; level <= Settings.maxLevel; level++) PlayerPrefs.SetFloat("LevelTime_" + level, 1f);
			PlayerPrefs.SetInt("player.xp", 5000);
			play.Restart();
			play.ToStartMenu();
			GameController.GetInstance().StartLevel(50);
			play.Do("wait 1");
			play.Win(2);
			play.Do("tap 235 275", "wait 1");
			Assert.Equal("Story6", Application.loadedLevelName);
			play.Do("tap 160 240", "wait 1");
			Assert.Equal("StartMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void HelpAndCreditsReturnToTheStartMenuAfterTheirGoal() {
		using (var play = new Play()) {
			play.ToStartMenu();
			foreach (string button in new[] { "tap 160 240", "tap 160 280" }) {
				play.Do("tap 259 366", button, "wait 1");
				// The loaded name must be a substring of "Help Credits", so either scene passes;
				// level number -2 marks Help.
				Assert.Contains(Application.loadedLevelName, "Help Credits");
				Assert.Contains(LevelController.GetInstance().levelNumber == -2 ? "Label 'Tutorial'" : "Label 'Credits'", play.Do("wait 0.1"));
				play.Win(2);
				Assert.Equal("StartMenu", Application.loadedLevelName);
			}
		}
	}

	[Fact]
	public void ARunThatOpensPackOnePassesItsGate() {
		using (var play = new Play()) {
			// Levels 2 to 6 preset plus this run's points must open pack 1; afterwards the
			// selector stops asking for 15 points, Level11 loads, and a restart gives player level
			// 5 and a points sum of 17.
			for (int level = 2; level <= 6; level++) PlayerPrefs.SetFloat("LevelTime_" + level, 1f);
			PlayerPrefs.SetInt("player.xp", 98);
			play.Restart();
			play.ToStartMenu();
			Assert.Contains("text 'Points 15'", play.Do("tap 193 366", "wait 1"));
			play.Do("tap 32 71", "wait 1", "tap 160 240", "wait 1");
			play.Win(2);
			Assert.Contains("PackUnlock_1", PlayerPrefs.GetString("PlayerAchievements", ""));
			string screen = play.Do("tap 85 275", "wait 1");
			Assert.DoesNotContain("text 'Points 15'", screen);
			play.Do("tap 32 157", "wait 1", "tap 160 240", "wait 1");
			Assert.Equal("Level11", Application.loadedLevelName);
			play.Restart();
			Assert.Equal(5, GameController.GetInstance().player.Level);
			Assert.Equal(17, GameController.GetInstance().LevelPointsSum());
		}
	}

	[Fact]
	public void ResetPlayerClearsTheProgress() {
		using (var play = new Play()) {
			PlayerPrefs.SetFloat("LevelTime_1", 3f);
			PlayerPrefs.SetInt("player.xp", 200);
			play.Restart();
			PlayerManager manager = GameController.GetInstance().playerManager;
			// One level time of 3 s gives a points sum of 3; ResetPlayer empties the times and
			// sets the player back to level 1.
			Assert.Equal(3, manager.Player.LevelPointsSum);
			manager.ResetPlayer();
			Assert.Empty(manager.Player.LevelTimes);
			Assert.Equal(0, manager.Player.LevelPointsSum);
			Assert.Equal(1, manager.Player.Level);
		}
	}

	[Fact]
	public void TheDataMappersReadTheirHashtables() {
		var times = new Hashtable { { "3", new Hashtable { { "level", 3 }, { "time", 12.5 }, { "points", 2 } } } };
		var user = new User();
		// The string id "42" maps to the int 42; level 3 has a best time of 12.5, and level 4,
		// which has no entry, gives 0 points.
		user.Map(new Hashtable { { "id", "42" }, { "firstName", "Ann" }, { "levelTimes", times }, { "xp", 30 }, { "level", 3 } });
		Assert.Equal(42, user.Id);
		Assert.Equal(12.5f, user.GetBestTime(3));
		Assert.Equal(0, user.GetPoints(4));
		user.SetPointsSum();
		Assert.Equal(2, user.LevelPointsSum);
		// Mapping the social profile replaces the name and leaves no level times.
		user.MapFb(new Hashtable { { "id", 7 }, { "first_name", "Bo" }, { "pic_square", "bo.png" } });
		Assert.Equal("Bo", user.FirstName);
		Assert.Empty(user.LevelTimes);

		var medals = new Hashtable { { "1", new Hashtable { { "gold", 4 }, { "silver", 10 }, { "bronze", 24 } } } };
		var packs = new Hashtable { { "0", new Hashtable { { "startLevel", 1 }, { "endLevel", 10 }, { "minPlayerLevel", 0 }, { "minTotalPoints", 0 } } } };
		var config = new Config(new Hashtable { { "medalTimes", medals }, { "levelPacks", packs }, { "accessToken", "token" } });
		// Medal times for level 1 are 4, 10 and 24: a 3 s time gives 3 points, a 20 s time 1
		// point.
		Assert.Equal(3, config.Points(new LevelTime { Level = 1, Time = 3 }));
		Assert.Equal(1, config.Points(new LevelTime { Level = 1, Time = 20 }));
		Assert.Equal(10, config.LevelPacks[0].EndLevel);
		// A known challenge id maps to level 1, and "0" to none.
		Assert.Equal(1, new Config().GetChallenge("1459256244").level);
		Assert.Null(new Config().GetChallenge("0"));
	}
}
