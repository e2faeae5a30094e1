/*
 * Holds a level's gold, silver and bronze time thresholds plus a leaderboard id, either read from
 * data or derived from the gold time.
 */
using System;
using System.Collections;

public class MedalTime {
  private float gold;
  private float silver;
  private float bronze;
  private string leaderboardId;

  public MedalTime(Hashtable data) {
    this.Map(data);
  }
  public MedalTime() {
    gold = 0f;
    silver = 0f;
    bronze = 0f;
  }
  public MedalTime(float gold, string leaderboardId) {
    this.gold = gold;
    // Silver and bronze are floored multiples of gold: gold 13 gives silver floor(32.5) = 32 and
    // bronze 78.
    this.silver = (float)Math.Floor(gold * 2.5);
    this.bronze = (float)Math.Floor(gold * 6f);
    this.leaderboardId = leaderboardId;
  }

  public float Gold {
    get { return gold; }
    set { gold = value ; }
  }
  public float Silver {
    get { return silver; }
    set { silver = value ; }
  }
  public float Bronze {
    get { return bronze; }
    set { bronze = value ; }
  }
  public string LeaderboardId {
    get { return leaderboardId; }
    set { leaderboardId = value ; }
  }

  /// <summary>
  /// Reads only the three times; LeaderboardId keeps its previous value.
  /// </summary>
  public void Map(Hashtable data) {
    gold   = Convert.ToSingle(data["gold"]);
    silver = Convert.ToSingle(data["silver"]);
    bronze = Convert.ToSingle(data["bronze"]);
  }
}
