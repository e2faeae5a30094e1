/*
 * Keeps a player's progress both in a Player object and in PlayerPrefs. Init reads back best level
 * times, achievements and XP. LevelDone records a finished level, recomputes XP and player level,
 * awards achievements and saves them. Each time packs are listed, their lock state is worked out
 * again from player level and points sum, so LevelDone compares the next pack's lock state before
 * and after the new result. Achievements flagged for posting are gathered during LevelDone and
 * walked later by SubmitScores, which therefore needs LevelDone to have run first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {
	
	Callback callback;
	
	Player player;
	Config config;
	
	/// <summary>
	/// Achievements newly gained in the latest LevelDone with posting requested; rebuilt on every
	/// LevelDone call.
	/// </summary>
	List<Achievement> currentAchievements;
	/// <summary>
	/// Level and raw time of the latest run, not the stored best time.
	/// </summary>
	LevelTime currentLevelScore;
	GameController gameController;
	
	public Player Player {
		get { return player; }
		set { player = value; }
	}
	
	public Config Config {
		get { return config; }
		set { config = value; }
	}
		
	public void Init(GameController gc)
	{
		gameController = gc;
		config = new Config();
		player = new Player();
		player.LevelTimes = new SortedList();
		// Levels 0 through Settings.maxLevel inclusive are read; a stored time of 0, the default
		// for a missing key, counts as never finished and is left out.
		for (int l=0; l<=Settings.maxLevel; l++) {
			LevelTime lt = new LevelTime();
			lt.Time = PlayerPrefs.GetFloat("LevelTime_"+l, 0f);
			if (lt.Time > 0) {
				lt.Level = l;
				lt.Points = config.Points(lt);
				player.LevelTimes.Add(l, lt); 
			}
		}
		
		// Must run after the Player is created, since it fills player.Achievements.
		LoadAchievements();
		
		player.Xp = PlayerPrefs.GetInt("player.xp", 0);
		player.Level = config.levelForXp(player.Xp);
		// Thresholds bracketing the current level, e.g. Level 3 gives xpForLevel(2) and
		// xpForLevel(3).
		player.LevelUpPast = config.xpForLevel(player.Level-1);
		player.LevelUpNext = config.xpForLevel(player.Level);
		player.Balls = 100;
		player.SetPointsSum();
	}
	
	void LoadAchievements() {
		player.Achievements = new Dictionary<string, Achievement>();
		string data = PlayerPrefs.GetString("PlayerAchievements", string.Empty);
		// Stored form is keys joined by '|', each key "Category_number"; an empty string yields
		// one empty entry, which the length check below skips.
		string[] achievements = data.Split('|');   
		if (achievements.Length == 0)
			return;
		
		foreach (string ach in achievements) {
			string[] achv = ach.Split('_');
			if (achv.Length != 2)
				continue;
			// Enum.Parse and Int32.Parse throw on an unknown category name or a non-numeric part.
			AchieveCategory ac = (AchieveCategory)Enum.Parse(typeof(AchieveCategory), achv[0]);
			int i = Int32.Parse(achv[1]);
			player.AddAchievement( new Achievement(ac,i) );
		}
	}
	
	void SaveAchievements() {
		List<string> achvList = new List<string>();
		// Loading splits each key on '_' into category and number, so keys written here must keep
		// that form to load again.
		foreach (string ach in player.Achievements.Keys) {
			achvList.Add(ach);
		}
		string achievements = String.Join("|", achvList.ToArray());
		PlayerPrefs.SetString("PlayerAchievements", achievements);
	}
	
	public void ResetPlayer()
	{
		// Only the in-memory Player is cleared; values already in PlayerPrefs stay, so a later
		// Init restores them.
		player.LevelTimes = new SortedList();
		
		player.Achievements = new Dictionary<string, Achievement>();
		player.Xp = 0;
		player.Level = config.levelForXp(player.Xp);
		player.LevelUpPast = config.xpForLevel(player.Level-1);
		player.LevelUpNext = config.xpForLevel(player.Level);
		player.SetPointsSum();
	}
	
	public void LevelDone(int level, float time, bool hasBallCrashed, Callback cback)
	{
		// Captured before this result raises level or points sum, for the unlock check further
		// down.
		bool wasLocked = GetNextLevelPack(level).Locked;
		
		LevelTime lt = new LevelTime();
		lt.Level = level;
		lt.Time = time;
		lt.Points = config.Points(lt);
		
		if (player.LevelTimes.ContainsKey(lt.Level)) {
			// check time
			LevelTime last = player.LevelTimes[lt.Level] as LevelTime;
			// Only a strictly faster time replaces the stored best; an equal time keeps the old
			// entry.
			if (lt.Time < last.Time) {  
				player.LevelTimes[lt.Level] = lt; 
				PlayerPrefs.SetFloat("LevelTime_"+lt.Level, lt.Time);
			} 
		} else  { 
			player.LevelTimes.Add(lt.Level, lt); 
			PlayerPrefs.SetFloat("LevelTime_"+lt.Level, lt.Time);
		}
		
		currentLevelScore = new LevelTime(){ Level = level, Time = time };
		
		// XP comes from this run's points on every completion, even when the time is not a new
		// best.
		int xpNew = config.xpForLevelPoints(level, lt.Points);
		player.XpNew = xpNew;
		player.Xp += xpNew;
		player.Level = config.levelForXp(player.Xp);
		player.LevelUpPast = config.xpForLevel(player.Level-1);
		player.LevelUpNext = config.xpForLevel(player.Level);
		
		PlayerPrefs.SetInt("player.xp", player.Xp);
		player.SetPointsSum();
		
		currentAchievements = new List<Achievement>();
		
		Achievement a = new Achievement(AchieveCategory.DungeonPerfect, level);		
		// Dungeon Perfect and Points achievements are recorded but not queued for posting; the
		// rest are queued.
		if (!hasBallCrashed) { CheckAchievement(a, false); }
		a = new Achievement(AchieveCategory.DungeonPoints, level);
		if (lt.Points == 3) { CheckAchievement(a, false); }
		a = new Achievement(AchieveCategory.DungeonMaster, level);
		if (lt.Points == 3 && !hasBallCrashed) { CheckAchievement(a, true); }
		
		LevelPack nextLevelPack = GetNextLevelPack(level);
		bool isLocked = nextLevelPack.Locked;
		a = new Achievement(AchieveCategory.PackUnlock, nextLevelPack.Number);
		// Fires when the next pack's lock state changed between the two reads, e.g. locked before,
		// unlocked after.
		if (wasLocked != isLocked) { CheckAchievement(a, true); }
		LevelPack currentLevelPack = GetCurrentLevelPack(level);
		a = new Achievement(AchieveCategory.PackMaster, currentLevelPack.Number);
		if (HasMasteredPack(currentLevelPack)) { CheckAchievement(a, true); }
		
		// points level
		int[] pointsForAchievement = { 10, 50, 80, 120, 150 };
		// Strictly greater: a sum of 50 earns index 0 only, since 50 is not above 50.
		for (int i=0; i<pointsForAchievement.Length; i++) {
			if (player.LevelPointsSum > pointsForAchievement[i]) { // not >=
				a = new Achievement(AchieveCategory.PlayerPoints, i);
				CheckAchievement(a, true);
			}
		}
		// player level
		int[] levelForAchievement = { 5, 10, 15, 25, 40 };
		for (int i=0; i<levelForAchievement.Length; i++) {
			// Inclusive: player level 10 earns indices 0 and 1.
			if (player.Level >= levelForAchievement[i]) {
				a = new Achievement(AchieveCategory.PlayerLevel, i);
				CheckAchievement(a, true );
			}
		}
		SaveAchievements();
		
		// SendMessage calls the named method on the callback's component.
		cback.comp.SendMessage(cback.method);
	}
	
	public void SubmitScores()
	{
		PostToLeaderboard(currentLevelScore.Level, currentLevelScore.Time);
		
		PostCurrentAchievements();
	}
#region setup	

	/// <summary>
	/// A pack is mastered when every level from StartLevel to EndLevel inclusive has at least 3
	/// points.
	/// </summary>
	bool HasMasteredPack(LevelPack levelPack) {
		for (int l=levelPack.StartLevel; l<=levelPack.EndLevel; l++)
		{
			if (player.GetPoints(l) < 3){
				return false;
			} 
		}
		return true;
	}
	
	/// <summary>
	/// An achievement already owned is neither added again nor queued.
	/// </summary>
	void CheckAchievement(Achievement achievement, bool postToCrystal) {
		if (player.hasAchievement(achievement))
		{ return; }
		
		player.AddAchievement(achievement);
		
		if (!postToCrystal) { return; }
		currentAchievements.Add(achievement);
	} 
	
	void PostCurrentAchievements() {
		if (currentAchievements.Count == 0)
		{ return; }
		foreach (Achievement ach in currentAchievements) 
		{
			PostAchievement(ach);
		}
	}
	
	/// <summary>
	/// Looks up the ID by achievement name; names missing from Config.Achievements are logged and
	/// skipped.
	/// </summary>
	void PostAchievement(Achievement a) {
		
		if (!this.Config.Achievements.ContainsKey(a.Name))
		{
			Debug.Log("AchievementID not found: "+a.Name);
			return;
		}
		a.id = this.Config.Achievements[a.Name];
	}
	
	void PostToLeaderboard(int level, float time) {
		
		MedalTime mTime = this.Config.MedalTimes[level];
	}
	
#endregion
	
#region message functions

	/// <summary>
	/// Only the three dungeon categories get a title and text; any other type leaves them unset.
	/// </summary>
	Message DungeonAchievment(int level, AchieveCategory type) {
		Message msg = new Message();
		msg.type = MessageType.Notification;
		
		if (type == AchieveCategory.DungeonPerfect) {
			msg.title = Loca.Text("Perfect") + " - " + Loca.Text("Achievement");
			msg.text = string.Format(Loca.Text("Perfect_text"), level);
		} else if (type == AchieveCategory.DungeonPoints) {
			msg.title = Loca.Text("3Points") + " - " + Loca.Text("Achievement");
			msg.text = string.Format(Loca.Text("3Points_text"), level);
		} else if (type == AchieveCategory.DungeonMaster) {
			msg.title = Loca.Text("Master") + " - " + Loca.Text("Achievement");
			msg.text = string.Format(Loca.Text("Master_text"), level);
		}
		
		msg.buttonYes = "OK";
		
		return msg;
	}
	
	Message LevelUpMessage(int level) {
		Message msg = new Message();
		msg.type = MessageType.Notification;
		msg.title = "Level Up!";
		msg.text = "Congratulation, you reached level "+level+".";
		msg.buttonYes = "OK";
		
		return msg;
	}

#endregion

#region level functions

	public LevelPack GetCurrentLevelPack(int level) {
		List<LevelPack> levelPacks = GetLevelPacks();
		foreach (LevelPack lp in levelPacks){
			if (lp.StartLevel <= level && level <= lp.EndLevel)
				return lp;
		}
		Debug.LogError("Level Pack not found: "+level);
		return null;
	}
	
	/// <summary>
	/// Returns the first pack, in the order GetLevelPacks yields, starting above the level,
	/// wrapping to the first pack when none does.
	/// </summary>
	LevelPack GetNextLevelPack(int level) {
		List<LevelPack> levelPacks = GetLevelPacks();
		foreach (LevelPack lp in levelPacks){
			if (level < lp.StartLevel) 
				return lp;
		}
		return GetLevelPacks()[0];
	}
	
	/// <summary>
	/// Sets Locked on the pack objects held in Config, so every call refreshes their lock state; a
	/// pack unlocks only when both player level and points sum meet its minimums.
	/// </summary>
	public List<LevelPack> GetLevelPacks() {
		List<LevelPack> levelPacks = new List<LevelPack>();
		foreach (LevelPack lp in Config.LevelPacks.Values) {
			if (lp.MinPlayerLevel <= player.Level && lp.MinTotalPoints <= player.LevelPointsSum) {
				lp.Locked = false;
			} else {
				lp.Locked = true;
			}
			levelPacks.Add(lp);
		}
		return levelPacks;
	}
#endregion

    
}
