using System.Collections.Generic;

public enum Version {
    Hd,
    Phone
}

// The build's settings: this build is the full phone version.
public static class Settings {

    public static Version Version = Version.Phone;
    public static bool Lite = false;

    public static int maxLevel = 50;
    public static int maxHints = 10;
    public static float maxTimeOutOfBounds = 1.5f;
    public static float bonusTimePoint = 1f;
    public static float bonusTimeSound = 2f;
    public static string appId = "466734564";

    // The medal times of the config, as GameController.MedalTimes gives them; none for Credits (-1) and Help (-2).
    public static MedalTime GetMedalTimes(int level) {
        Dictionary<int, MedalTime> medalTimes = GameController.GetInstance().playerManager.Config.MedalTimes;
        if (!medalTimes.ContainsKey(level)) {
            return new MedalTime();
        }
        return medalTimes[level];
    }
}
