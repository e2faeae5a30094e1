using UnityEngine;
using Xunit;

public class ResultTests {
	[Fact]
	public void ARunEndsOnTheEndScreenAndTheNextStartShowsTheRecord() {
		using (var play = new Play()) {
			play.ToStartMenu();
			play.ToLevelOne();
			string screen = play.Win(2);
			Assert.Contains("Label 'New record'", screen);
			Assert.Contains("Label '+ 2 XP'", screen);
			Assert.Contains("Label 'next 8'", screen);
			play.Restart();
			play.Do("wait 3");
			screen = play.Do("tap 193 366", "wait 1");
			Assert.Contains("Label '2' [285,5", screen);
			GameController.GetInstance().LoadDungeon(1);
			screen = play.Do("wait 1");
			Assert.Contains("Label 'Record'", screen);
			Assert.Contains("Label '00:04.19'", screen);
			Assert.Contains("Label 'Your time'", play.Win(2));
		}
	}
}
