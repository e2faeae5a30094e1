/*
 * Drives level 1 through the Play helper and checks the result both in the LevelController
 * singleton's fields and in the screen text that Play.Do returns. Most tests start from
 * OnFirstSpoing, which passes the start menu, the selector and the first story, then answers the
 * hint, so the ball rests on the first spoing. From there they send taps, drags, tilts and waits
 * as command strings, or set touches and step single frames with Engine.Frame. Level and Ball are
 * looked up again on each access rather than cached, so a scene reload between asserts is picked
 * up.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	static LevelController Level { get { return LevelController.GetInstance(); } }
	/// <summary>
	/// GameObject.Find returns null when no active object is named Ball, so reading Ball.transform
	/// after the ball is gone throws.
	/// </summary>
	static GameObject Ball { get { return GameObject.Find("Ball"); } }

	// Level 1's start screen, then play and the hint answered: the ball rests on the first spoing.
	static Play OnFirstSpoing() {
		var play = new Play();
		play.ToStartMenu();
		play.ToLevelOne();
		// As the hint test shows, the tap at 339 starts play and shows the hint, and the tap at
		// 400 answers it; the waits give the screen and the ball time to settle.
		play.Do("tap 160 339", "wait 1", "tap 160 400", "wait 2");
		return play;
	}

	[Fact]
	public void TheStartScreenShowsTheDungeonAndItsTimesAndSwitchesTheMusic() {
		using (var play = new Play()) {
			play.ToStartMenu();
			string screen = play.ToLevelOne();
			// All six labels must appear: the dungeon name, its three times and both music names;
			// a fresh player has no record yet, so no Record label shows.
			foreach (string label in new[] { "Cellar - Dungeon 1", "00:04", "00:10", "00:24", "Ambient", "Rhythm 1" }) {
				Assert.Contains("Label '" + label + "'", screen);
			}
			Assert.DoesNotContain("Label 'Record'", screen);
			// The screen output and the LevelController's loop clip must agree on the music the
			// tap switched to.
			Assert.Contains("music: Rhythm 2 plays", play.Do("tap 200 290"));
			Assert.Equal("Rhythm 2", Level.loop.clip.name);
			// The same corner tap that opens Pause during play leads back to the selector from the
			// start screen.
			play.Do("tap 25 19", "wait 1");
			Assert.Equal("Selector1", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ADragHoldsTheBallNoFurtherThanTheSpoingAllowsAndLettingGoLaunchesIt() {
		using (Play play = OnFirstSpoing()) {
			Assert.Equal("Spoing_first", Level.activeSpoing.name);
			// Touches are set directly and single frames stepped so the ball can be read mid-drag;
			// the drag to y 0 reaches far past the limit, yet the ball must stop at -1.7, to two
			// decimals, and stay kinematic while held.
			Input.SetTouch(new Vector2(160, 240), TouchPhase.Began);
			Engine.Frame();
			Input.SetTouch(new Vector2(160, 0), TouchPhase.Moved);
			Engine.Frame();
			Assert.Equal(-1.7f, Ball.transform.position.y, 2);
			Assert.True(Ball.rigidbody.isKinematic);
			Input.SetTouch(new Vector2(160, 0), TouchPhase.Ended);
			Engine.Frame();
			// The touch is cleared before the waits that follow.
			Input.ClearTouch();
			// Camera height is taken right after release, so the 0.6 s wait can show the camera
			// moving upward with the ball.
			float cameraY = Camera.main.transform.position.y;
			string screen = play.Do("wait 0.6");
			Assert.Contains("sound: clipsLong 5", screen);
			Assert.Null(Level.activeSpoing);
			Assert.True(Ball.transform.position.y > 3);
			Assert.True(Camera.main.transform.position.y > cameraY);
		}
	}

	[Fact]
	public void TiltSteersTheBallOntoTheNextSpoing() {
		using (Play play = OnFirstSpoing()) {
			// Tilt 0.5 for 1.4 s and then level, the same steering Play.Win uses to reach the
			// second spoing.
			play.Do("drag 160 240 160 330", "tilt 0.5", "wait 1.4", "tilt 0", "wait 1");
			Assert.Equal("Spoing_second", Level.activeSpoing.name);
			Assert.True(Ball.transform.position.x > 1.5f);
		}
	}

	[Fact]
	public void PointsAndSoundsGiveBonusTimeWhileTheClockStands() {
		using (Play play = OnFirstSpoing()) {
			// The launch passes two collect points, so the count is 2 and the HUD shows the bonus
			// clock.
			string screen = play.Do("drag 160 240 160 330", "wait 0.5");
			Assert.Equal(2, Level.collectedPoints);
			Assert.Contains("hud '2'", screen);
			Assert.Contains("hud clockIcon", screen);
			float clock = Level.actualTime;
			play.Do("wait 0.5");
			// While bonus time runs the level clock does not advance.
			Assert.Equal(clock, Level.actualTime);
			// CollectPoint2 is gone while CollectPoint1 is only hidden; it shows again after the
			// 10 s wait.
			Assert.Null(GameObject.Find("CollectPoint2"));
			Assert.False(GameObject.Find("CollectPoint1").renderer.enabled);
			play.Do("wait 10");
			Assert.True(GameObject.Find("CollectPoint1").renderer.enabled);
			Assert.True(Level.actualTime > clock);

			// With 12 points held, collecting another leaves the count at 12.
			Level.collectedPoints = 12;
			Level.CollectPoint(GameObject.Find("CollectPoint1").GetComponent<CollectPoint>());
			Assert.Equal(12, Level.collectedPoints);
			Level.CollectSound(GameObject.Find("CollectSound").GetComponent<CollectSound>());
			Assert.Equal(Settings.bonusTimeSound, Level.soundBonusTime);
		}
	}

	[Fact]
	public void TwoTapsAtOneHeightSpanASpoingThatCatchesTheBallAndVanishes() {
		using (Play play = OnFirstSpoing()) {
			// Each tap spends one collected point: 2 becomes 1 after the first tap, and 0 after
			// the second, which is almost level with it (155 and 160) and spans a new spoing about
			// 2 long.
			play.Do("drag 160 240 160 330", "wait 5", "tap 125 155");
			Assert.Equal(1, Level.collectedPoints);
			play.Do("tap 195 160");
			Assert.Equal(0, Level.collectedPoints);
			GameObject spanned = GameObject.Find("Spoing(Clone)");
			Assert.Equal(2, spanned.GetComponent<Spoing>().Length(), 1);
			play.Do("drag 160 240 160 330", "wait 2.5");
			Assert.Equal("Spoing(Clone)", Level.activeSpoing.name);
			// The ternary compares against null when no spoing is active, so the assert does not
			// dereference null.
			play.Do("wait 7");
			Assert.Null(GameObject.Find("Spoing(Clone)"));
			Assert.NotEqual("Spoing(Clone)", Level.activeSpoing == null ? null : Level.activeSpoing.name);
		}
	}

	[Fact]
	public void APointWithNothingToPairDropsBackAsACollectablePoint() {
		using (Play play = OnFirstSpoing()) {
			// Without a second tap within the 3.1 s wait, the half-built spoing is removed and its
			// point drops back as a CollectPoint(Clone) that can only be collected once.
			play.Do("drag 160 240 160 330", "wait 3", "tap 125 155");
			Assert.NotNull(GameObject.Find("spoingInCreation(Clone)"));
			play.Do("wait 3.1");
			Assert.Null(GameObject.Find("spoingInCreation(Clone)"));
			Assert.True(GameObject.Find("CollectPoint(Clone)").GetComponent<CollectPoint>().onlyCollectOnce);
			play.Do("tap 125 155");
			Assert.Equal(0, Level.collectedPoints);
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(CollectPoint)).Length - 2);
		}
	}

	[Fact]
	public void ASecondPointNotLevelWithTheFirstTurnsTheFirstIntoOneCollectablePoint() {
		using (Play play = OnFirstSpoing()) {
			// Three points are preset so both taps can be paid; screen heights 155 and 300 are not
			// level, so the first point becomes one collectable point and the second starts a new
			// spoing: 3 - 2 = 1 left.
			Level.collectedPoints = 3;
			play.Do("tap 125 155", "tap 195 300");
			Assert.Equal(1, Level.collectedPoints);
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(CollectPoint)), c => c.name == "CollectPoint(Clone)");
			Assert.NotNull(GameObject.Find("spoingInCreation(Clone)"));
		}
	}

	[Fact]
	public void TheDarkAndTheDeathZoneRespawnTheBallAtTheLastSaveSpoing() {
		using (Play play = OnFirstSpoing()) {
			GameObject ball = Ball;
			// Tilting -1.5 drives the ball off to the left; the loop steps 0.02 s at a time until
			// the destroy sound appears, stopping at 100 s of game time, and notes when x first
			// passes -3.9.
			play.Do("drag 160 240 160 330", "tilt -1.5");
			float darkSince = 0;
			while (!Engine.Output.Exists(line => line.StartsWith("sound: destroySound")) && Time.time < 100) {
				Host.Execute("wait 0.02");
				if (darkSince == 0 && ball.transform.position.x < -3.9f) darkSince = Time.time;
			}
			// The crash must come maxTimeOutOfBounds after the ball entered the dark, with 0.3 s
			// of slack for the step size.
			Assert.InRange(Time.time - darkSince, Settings.maxTimeOutOfBounds, Settings.maxTimeOutOfBounds + 0.3f);
			Assert.True(Level.hasBallCrashed);

			// A second launch with a smaller tilt ends in the death zone; the ball must respawn on
			// Spoing_first, at x between 0 and 0.5.
			string screen = play.Do("tilt 0", "wait 3", "drag 160 240 160 330", "tilt -0.5", "wait 3.5", "tilt 0");
			Assert.Contains("sound: destroySound", screen);
			Assert.Contains("DestroyEffect(Clone) at", screen);
			Assert.Equal("Spoing_first", Level.lastSpoingName);
			Assert.InRange(ball.transform.position.x, 0, 0.5f);
		}
	}

	[Fact]
	public void AHintStopsTheLevelUntilOkAndShowsAgainOnlyWhenAskedOrInHelp() {
		using (var play = new Play()) {
			play.ToStartMenu();
			play.ToLevelOne();
			string screen = play.Do("tap 160 339", "wait 1");
			Assert.Contains("Label 'Pull the ball down and let go to jump.'", screen);
			// The level does not start while the hint is shown.
			Assert.False(Level.levelStarted);
			play.Do("tap 160 400");
			Assert.True(Level.levelStarted);
			// Pause then retry: the reloaded level does not show the hint again.
			play.Do("tap 25 19", "tap 190 300", "wait 1");
			Assert.DoesNotContain("Label 'Tip'", play.Do("tap 160 339", "wait 1"));
			// Options, show hints again, yes, back, then retry: the hint shows again.
			play.Do("tap 25 19", "tap 130 300", "tap 160 320", "tap 160 260", "tap 20 20", "tap 190 300", "wait 1");
			Assert.Contains("Label 'Tip'", play.Do("tap 160 339", "wait 1"));
			// Pause, options, then the help entry loads the level with number -2, where the hint
			// shows too.
			play.Do("tap 160 400", "tap 25 19", "tap 130 300", "tap 160 240", "wait 1");
			Assert.Equal(-2, Level.levelNumber);
			Assert.Contains("Label 'Tip'", play.Do("tap 160 339", "wait 1"));
		}
	}

	[Fact]
	public void PauseResumesOpensOptionsAndBackRetriesAndQuits() {
		using (Play play = OnFirstSpoing()) {
			Assert.Contains("Box 'Pause'", play.Do("tap 25 19"));
			Assert.False(Level.levelStarted);
			// Resume from Pause restarts the level.
			play.Do("tap 245 300");
			Assert.True(Level.levelStarted);
			Assert.Contains("Label 'Options'", play.Do("tap 25 19", "tap 130 300"));
			Assert.Contains("Box 'Pause'", play.Do("tap 20 20"));
			// Retry reloads Level1 with the clock back at zero.
			play.Do("tap 190 300", "wait 1");
			Assert.Equal("Level1", Application.loadedLevelName);
			Assert.Equal(0f, Level.actualTime);
			play.Do("tap 160 339", "tap 25 19", "tap 75 300", "wait 1");
			Assert.Equal("StartMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void MuteSilencesSoundAndMusicAndBack() {
		using (Play play = OnFirstSpoing()) {
			string screen = play.Do("tap 55 19", "wait 0.1");
			Assert.Contains("music: Ambient 1 stops", screen);
			Assert.Contains("hud muteButton Off", screen);
			// With mute on, the launch sound is still logged, but at 0.00.
			Assert.Contains("sound: clipsLong 5 at 0.00", play.Do("drag 160 240 160 330", "wait 0.5"));
			screen = play.Do("tap 55 19", "wait 0.1");
			Assert.Contains("music: Ambient 1 plays", screen);
			Assert.Contains("hud muteButton On", screen);
		}
	}
}
