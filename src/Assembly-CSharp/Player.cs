using System;
using System.Collections;
using System.Collections.Generic;

public class Player: User {
  // The amount of free balls.
  private int balls;
  // The last time free balls have been checked and awarded
  private long lastFreeBallsCheck;
  // The xp progress of the current level
  private float xpProgress;
  // The next time the player may post a help request
  private DateTime nextHelpPost;
  // The next time the player will get his free ball
  private DateTime nextBall;
  // A list of earned achievements
  private Dictionary<string, Achievement> achievements;

  public Player(Hashtable data) {
    this.Map(data);
  }
  public Player() {}

  
  public int Balls {
    get { return balls; }
    set {
      balls = value;
      if (balls < 0) { 
        balls = 0;
      }
    }
  }
  public long LastFreeBallsCheck {
    get { return lastFreeBallsCheck; }
    set { lastFreeBallsCheck = value ; }
  }
  public float XpProgress {
    get { return xpProgress; }
    set { xpProgress = value ; }
  }
  public DateTime NextHelpPost {
    get { return nextHelpPost; }
    set { nextHelpPost = value ; }
  }
  public DateTime NextBall {
    get { return nextBall; }
    set { nextBall = value ; }
  }
  public Dictionary<string, Achievement> Achievements {
    get { return achievements; }
    set { achievements = value ; }
  }

  public bool hasAchievement(Achievement ach) {
    return (Achievements.ContainsKey(ach.Name));
  }
  public void AddAchievement(Achievement ach)
  {
    if (hasAchievement(ach)) { return; }
    Achievements.Add(ach.Name, ach);
  }
  public LevelAchievement GetLevelAchievements(int level)
  {
    LevelAchievement achievements = new LevelAchievement();

    Achievement perfect = new Achievement(AchieveCategory.DungeonPerfect, level);
    Achievement points  = new Achievement(AchieveCategory.DungeonPoints, level);
    Achievement master  = new Achievement(AchieveCategory.DungeonMaster, level);

    achievements.hasPerfect = Achievements.ContainsKey(perfect.Name);
    achievements.hasPoints  = Achievements.ContainsKey(points.Name);
    achievements.hasMaster  = Achievements.ContainsKey(master.Name);

    return achievements;
  }
}
