// The game's texts in English and German; an unknown key gives the key itself.
public static class Loca {
  // In the order of GuiController.flags: the language selector lists the flags from index 1, index 0 is the default.
  private static readonly string[] langCodes = { "en", "en", "de" };

  /// <summary>
  /// Rows of key, English text and German text. Text finds a key by scanning column 0 from the top,
  /// so if two rows shared a key the first would win. Keys match case-sensitively. Texts such as
  /// "try again text" come back with their {0} and {1} placeholders unfilled.
  /// </summary>
  private static readonly string[,] table = {
    // key, en, de
    { "Notification", "Notification", "Hinweis" },
    { "ok", "OK", "OK" },
    { "yes", "Yes", "Ja" },
    { "no", "No", "Nein" },
    { "rate", "Rate now", "Jetzt bewerten" },
    { "never rate", "Never", "Niemals" },
    { "remind me", "Remind me later", "Später erinnern" },
    { "rateRequestHeader", "Do you like Spoing?", "Gefällt dir Spoing?" },
    { "rateRequestText", "Please take a moment to rate the game.", "Bitte nimm dir kurz Zeit, das Spiel zu bewerten." },
    { "buyFullRequestHeader", "Get the full version", "Zur Vollversion" },
    { "buyFullRequestText", "Get all 50 dungeons in the full version.", "Alle 50 Dungeons gibt es in der Vollversion." },
    { "select language", "Select language", "Sprache wählen" },
    { "options", "Options", "Optionen" },
    { "music", "Music", "Musik" },
    { "sound", "Sound", "Sound" },
    { "howToPlay", "How to play", "Spielanleitung" },
    { "credits", "Credits", "Credits" },
    { "tutorial", "Tutorial", "Tutorial" },
    { "showHintsAgain", "Show hints again", "Tipps wieder zeigen" },
    { "confirm reset hints", "Show all hints and stories again?", "Alle Tipps und Geschichten wieder zeigen?" },
    { "newsFireCraftDescription", "FireCraft: our new game.", "FireCraft: unser neues Spiel." },
    { "getNewApp", "Get FireCraft", "FireCraft holen" },
    { "newsRateButton", "Rate Spoing", "Spoing bewerten" },
    { "newsVistHomepageButton", "Visit our homepage", "Zu unserer Homepage" },
    { "level", "Level", "Level" },
    { "dungeon", "Dungeon", "Dungeon" },
    { "pause", "Pause", "Pause" },
    { "record", "Record", "Rekord" },
    { "new record", "New record", "Neuer Rekord" },
    { "your time", "Your time", "Deine Zeit" },
    { "min time", "Min. time", "Mindestzeit" },
    { "XP", "XP", "EP" },
    { "tip", "Tip", "Tipp" },
    { "try again header", "Try again", "Nochmal versuchen" },
    { "try again text", "Reach the dungeon within {0} to open the next one.", "Schaffe den Dungeon in {0}, um den nächsten zu öffnen." },
    { "gate locked header", "Gate locked", "Tor verschlossen" },
    { "gate locked text", "You need player level {0} and {1} points to open the next gate.", "Du brauchst Spielerlevel {0} und {1} Punkte, um das nächste Tor zu öffnen." },
    { "Achievement", "Achievement", "Erfolg" },
    { "Perfect", "Perfect", "Perfekt" },
    { "Perfect_text", "Dungeon {0} without a crash.", "Dungeon {0} ohne Absturz." },
    { "3Points", "3 Points", "3 Punkte" },
    { "3Points_text", "Dungeon {0} in gold time.", "Dungeon {0} in Goldzeit." },
    { "Master", "Master", "Meister" },
    { "Master_text", "Dungeon {0} in gold time without a crash.", "Dungeon {0} in Goldzeit ohne Absturz." },
    { "LevelPack_0", "Cellar", "Keller" },
    { "LevelPack_1", "Crypt", "Gruft" },
    { "LevelPack_2", "Mines", "Minen" },
    { "LevelPack_3", "Caves", "Höhlen" },
    { "LevelPack_4", "Abyss", "Abgrund" },
    { "Hint1", "Pull the ball down and let go to jump.", "Zieh den Ball nach unten und lass los, um zu springen." },
    { "Hint2", "Tilt your phone to steer the ball.", "Neige dein Telefon, um den Ball zu lenken." },
    { "Hint3", "Collect points. Tap two spots at the same height to span a new spoing.", "Sammle Punkte. Tippe zwei Stellen auf gleicher Höhe an, um ein neues Spoing zu spannen." },
    { "Hint4", "Sounds give you bonus time.", "Töne geben dir Bonuszeit." },
    { "Hint5", "Stay in the light, or you start again at the last save spoing.", "Bleib im Licht, sonst beginnst du wieder am letzten Speicher-Spoing." },
    { "Hint6", "Reach the goal as fast as you can.", "Erreiche das Ziel so schnell du kannst." },
    { "Hint7", "A spoing you span lasts only a while.", "Ein gespanntes Spoing hält nur eine Weile." },
    { "Hint8", "Gold, silver and bronze times give points.", "Gold-, Silber- und Bronzezeiten geben Punkte." },
    { "Hint9", "The full version has all 50 dungeons.", "Die Vollversion hat alle 50 Dungeons." },
    { "Hint10", "Points and player level open the gates.", "Punkte und Spielerlevel öffnen die Tore." }
  };

  /// <summary>
  /// This is only ever "en" or "de": it starts as "en", and SetLanguage turns every other code into
  /// "en".
  /// </summary>
  private static string langCode = "en";

  public static string LangCode {
    get { return langCode; }
  }

  /// <summary>
  /// Any code other than exactly "de" selects English, including null, "DE" and "fr", so the table
  /// needs no third language column.
  /// </summary>
  public static void SetLanguage(string code) {
    langCode = (code == "de") ? "de" : "en";
  }

  /// <summary>
  /// Maps a language-selector index to a code, with no bounds check. Only 0, 1 and 2 are valid: 0
  /// and 1 both give "en" and 2 gives "de". Any other index throws IndexOutOfRangeException. The
  /// result is in the form SetLanguage expects.
  /// </summary>
  public static string GetLangCode(int index) {
    return langCodes[index];
  }

  /// <summary>
  /// Each call searches the rows in order with ==, an ordinal, case-sensitive comparison. For
  /// example, with "de" set, Text("pause") returns "Pause" from column 2, while Text("PAUSE")
  /// matches no row and returns "PAUSE", the key itself.
  /// </summary>
  public static string Text(string key) {
    // Column 1 holds English and column 2 holds German. Since langCode is only ever "en" or "de",
    // this picks one of the two.
    int column = (langCode == "de") ? 2 : 1;
    for (int row = 0; row < table.GetLength(0); row++) {
      if (table[row, 0] == key) {
        return table[row, column];
      }
    }
    // A missing key is shown as itself rather than failing, so Text("gold") gives "gold".
    // Text(null) gives null, because no row's key is null.
    return key;
  }
}
