/*
 * Checks the start menu buttons, the options, the news screen and the dialog queue by tapping
 * through Play and reading both the screen text and the GameController singleton. Values that must
 * outlive a quit, such as the volumes and the chosen language, are checked after Play.Restart,
 * which boots again on the same PlayerPrefs file.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Expected output line when the store page opens; the start menu, the Lite build and the lite
	/// request dialog all lead to it.
	/// </summary>
	const string StoreLink = "link: https://play.google.com/store/apps/developer?id=garnetor";

	[Fact]
	public void StartMenuButtonsOpenTheLinkTheSelectorAndQuit() {
		using (var play = new Play()) {
			play.ToStartMenu();
			Assert.Contains(StoreLink, play.Do("tap 127 366"));
			// No purchase output follows the link tap.
			Assert.DoesNotContain("buyFull", play.Do("wait 0.1"));
			play.Do("tap 193 366", "wait 1");
			Assert.Equal("Selector1", Application.loadedLevelName);
			play.Do("tap 20 20", "wait 1", "tap 61 366");
			// Quit is seen through Engine.QuitRequested.
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void TheLiteBuildOffersTheFullVersion() {
		using (var play = new Play()) {
			play.AsLite(() => {
				play.ToStartMenu();
				Assert.Contains(StoreLink, play.Do("tap 160 416"));
			});
		}
	}

	[Fact]
	public void OptionsVolumesAreKeptOverARestart() {
		using (var play = new Play()) {
			play.ToStartMenu();
			// Opens options and drags both sliders; the GameController's audio volume must follow
			// the music volume.
			play.Do("tap 259 366", "drag 140 145 214 145", "tap 171 195", "drag 20 195 290 195", "wait 0.1");
			GameController game = GameController.GetInstance();
			Assert.Equal(0.5f, game.musicVolume, 2);
			Assert.Equal(0.25f, game.soundVolume, 2);
			Assert.Equal(0.5f, game.audio.volume, 2);
			Assert.Contains("Button 'playIcon'", play.Do("tap 20 20"));
			play.Do("tap 259 366");
			// Closing the options GUI from code must also bring back the start menu buttons.
			game.gui.DisableGui("OptionsGUI");
			Assert.Contains("Button 'playIcon'", play.Do("wait 0.1"));
			play.Restart();
			play.Do("wait 3");
			Assert.Equal(0.5f, GameController.GetInstance().musicVolume, 2);
			Assert.Equal(0.25f, GameController.GetInstance().soundVolume, 2);
		}
	}

	[Fact]
	public void ShowHintsAgainAsksAndYesResetsHintsAndStories() {
		using (var play = new Play()) {
			play.ToStartMenu();
			GameController game = GameController.GetInstance();
			// Hint 1 is disabled and story 1 marked as shown, so a reset can be seen in both.
			game.DisableHint(1);
			PlayerPrefs.SetInt("ShowedStory1", 1);
			Assert.Contains("Label 'Show all hints and stories again?'", play.Do("tap 259 366", "tap 160 320"));
			// Answering no keeps hint 1 disabled; asking again and answering yes clears it and
			// sets ShowedStory1 to 0.
			play.Do("tap 160 300");
			Assert.True(game.DontShowHint(1));
			play.Do("tap 160 320", "tap 160 260");
			Assert.False(game.DontShowHint(1));
			Assert.Equal(0, PlayerPrefs.GetInt("ShowedStory1", 1));
		}
	}

	[Fact]
	public void TheFirstStartAsksTheLanguageAndALaterStartKeepsIt() {
		using (var play = new Play()) {
			// A fresh PlayerPrefs file asks for the language; this tap picks the one whose options
			// label reads Optionen, unlike the 190 tap in ToStartMenu.
			Assert.Contains("Label 'Select language'", play.Do("wait 3"));
			play.Do("tap 160 240");
			Assert.Contains("Label 'Optionen'", play.Do("tap 259 366"));
			play.Restart();
			string screen = play.Do("wait 3", "tap 259 366");
			Assert.DoesNotContain("Select language", screen);
			Assert.Contains("Label 'Optionen'", screen);
		}
	}

	[Fact]
	public void NewsAndOptionsScenesShowTheirScreens() {
		using (var play = new Play()) {
			play.ToStartMenu();
			GameController.GetInstance().LoadNews();
			// The three taps open the news screen's links.
			string screen = play.Do("wait 1", "tap 160 220", "tap 160 260", "tap 160 300");
			Assert.Equal("News", Application.loadedLevelName);
			Assert.Contains("link: itms-apps://itunes.com/apps/firecraft", screen);
			Assert.Contains("id=" + Settings.appId, screen);
			Assert.Contains("link: http://gamestudio.example/", screen);
			Assert.DoesNotContain("Label 'Get FireCraft'", play.Do("tap 20 20"));
			GameController.GetInstance().LoadOptions();
			Assert.Contains("Label 'Options'", play.Do("wait 1"));
		}
	}

	[Fact]
	public void DialogsShowOneAtATimeAndAnswerTheirButtons() {
		using (var play = new Play()) {
			play.ToStartMenu();
			GameController game = GameController.GetInstance();
			string answers = string.Empty;
			// Four dialogs are queued, but only the first shows; each is answered in turn, and the
			// callbacks record yes for the question and later for the rate request.
			game.dialog.Confirm("Hello");
			game.dialog.Ask("Title", "Question", delegate() { answers += "yes "; }, delegate() { answers += "no "; });
			game.dialog.RateRequest(delegate() { answers += "rate "; }, delegate() { answers += "never "; }, delegate() { answers += "later "; });
			game.dialog.AddMessage(new Message { type = MessageType.Question2, title = "Added", text = "Added text" });
			string screen = play.Do("wait 0.1");
			Assert.Contains("Label 'Hello'", screen);
			Assert.DoesNotContain("Question", screen);
			Assert.Contains("Label 'Question'", play.Do("tap 160 320", "wait 0.1"));
			play.Do("tap 160 330", "wait 0.1");
			Assert.Contains("Label 'Remind me later'", play.Do("wait 0.1"));
			play.Do("tap 160 370", "wait 0.1");
			Assert.Contains("Label 'Added text'", play.Do("wait 0.1"));
			play.Do("tap 160 370", "wait 0.1");
			Assert.Equal("yes later ", answers);

			game.RequestLite();
			// With liteRequestTime set, the first tap opens the store; after the second request
			// the other tap clears liteRequestTime to 0.
			game.liteRequestTime = 5;
			Assert.Contains(StoreLink, play.Do("wait 0.1", "tap 160 330"));
			game.RequestLite();
			play.Do("wait 0.1", "tap 160 370");
			Assert.Equal(0f, game.liteRequestTime);

			game.dialog.Notify("Loading");
			Assert.Contains("Label 'Loading'", play.Do("wait 0.1"));
			// The notification closes on this tap.
			play.Do("tap 193 345", "wait 1");
			Assert.DoesNotContain("Label 'Loading'", play.Do("wait 0.1"));
		}
	}
}
