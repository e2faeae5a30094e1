/*
 * Draws the immediate-mode level overlay: a start screen with medal times and the player's record,
 * a pause menu, and an end screen with time, points, XP and navigation buttons. Init caches the
 * controllers, the player, the formatted medal times and the best time, and OnGUI then draws each
 * screen whose flag is set. EndLevel runs when a level finishes and plays an end sound chosen by
 * the points earned. Levels numbered below 1 return to the start menu after three seconds.
 * Numbered levels report the result to the player manager, whose callback refreshes the player and
 * achievements, then after a delay picks the end screen status, decides whether the next level can
 * be entered and sets showEndScreen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LevelGUI : MonoBehaviour
{
    LevelController levelController;
    GameController gameController;
    public bool showStartScreen;
    public bool showEndScreen;
    public bool showPauseScreen;
    public bool showRecord;
    /// <summary>
    /// Set in WaitAndEnd, which first resets it to false; while true, the end screen leaves out the
    /// next-level button.
    /// </summary>
    bool isNextLevelLocked;

    string bronzeTime;
    string silverTime;
    string goldTime;

    /// <summary>
    /// Best time read once in Init, where zero means no record yet; WaitAndEnd compares the
    /// finished run against this cached value.
    /// </summary>
    float myBestTime;
    string myBestTimeString;

    public MedalTime medalTimes;
    /// <summary>
    /// Medal points for the finished run, computed in EndLevel; 0 to 3 each pick an end sound, and
    /// on a new record this many point icons are drawn.
    /// </summary>
    int pointsAchieved;
    /// <summary>
    /// One of "NoMinTime", "NoBestTime" or "BestTime", set in WaitAndEnd; RenderEndScreen switches
    /// on these exact strings, so any other value draws no time rows.
    /// </summary>
    string endScreenStatus;
    GuiController gui;
    Player player;
    LevelAchievement achievement;
    MusicSwitch musicSwitch;

    /// <summary>
    /// Resets the flags to the start screen and fills every cached reference and time string the
    /// render methods use. OnGUI draws nothing until player and levelController are set.
    /// gameController comes from the GuiController instance and player comes from gameController,
    /// so both must exist by then.
    /// </summary>
    void Init()
    {
        showStartScreen = true;
        showPauseScreen = showEndScreen = showRecord = false;
        gui = GuiController.GetInstance();
        levelController = LevelController.GetInstance();
        gameController = gui.gc;
        player = gameController.player;

        // The medal times are formatted once here and reused on every draw by RenderMedals and the
        // end screen.
        medalTimes = Settings.GetMedalTimes(levelController.levelNumber);
        bronzeTime = levelController.FormatTime(medalTimes.Bronze, false);
        silverTime = levelController.FormatTime(medalTimes.Silver, false);
        goldTime = levelController.FormatTime(medalTimes.Gold, false);

        myBestTime = gameController.GetBestTime(levelController.levelNumber);
        // A best time of zero means no record: showRecord stays false and myBestTimeString stays
        // unset. The end screen shows that string only in the NoBestTime case, which WaitAndEnd
        // reaches only when myBestTime is non-zero.
        if (myBestTime > 0)
        {
            showRecord = true;
            myBestTimeString = levelController.FormatTime(myBestTime, true);
        }

        SetAchievements();
        // The sound toggle is drawn on the start screen through RenderSimple.
        musicSwitch = new MusicSwitch(this);
    }

    /// <summary>
    /// Counterpart to the levelUI.Hide calls made by the pause and end screens.
    /// </summary>
    public void Reactivate()
    {
        levelController.levelUI.Show();
    }
   
    /// <summary>
    /// Called from Init and again in OnLevelEndResult after gameController.SetPlayer, so it picks
    /// up the achievements of the finished run.
    /// </summary>
    void SetAchievements()
    {
        achievement = player.GetLevelAchievements(levelController.levelNumber);        
    }

    /// <summary>
    /// The three flags are checked independently, so if more than one is true the screens are drawn
    /// over each other in start, end, pause order.
    /// </summary>
    void OnGUI()
    {
        if (player == null) return;
        if (levelController == null) return;
        // Nothing is drawn while the GuiController reports the GUI as hidden.
        if (gui.IsHidden) return;

        GUI.skin = gui.mainSkin;

        if (showStartScreen)
        {
            RenderStartScreen();
        }   
        
        if (showEndScreen)
        {
            RenderEndScreen();
        }        

        if (showPauseScreen) 
        {
            RenderPauseScreen();
        }
    }
    
    void RenderStartScreen()
    {
        GUI.DrawTexture(new Rect(0, 0, gui.width, Scale.H(40)), gui.hintergrundGrau); // oberer Balken
        GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);// untere Trennlinie im oberen Balken

        // Exit goes to the level selector for numbered levels, and to the start menu for the
        // credits (-1), the tutorial (-2) and level 0.
        if (GUI.Button(new Rect(Scale.W(10), Scale.H(4), Scale.H(30), Scale.H(30)), gui.exitIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            if (levelController.levelNumber > 0)
            {
                gameController.LoadSelector();
            }
            else
            {
                gameController.LoadStartMenu();
            }
        }

        GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(298)), gui.hintergrundGrau);// mittlerer Balken

        // Positive numbers are dungeons, -1 and -2 get the credits and tutorial titles, and any
        // other value shows no title.
        if (levelController.levelNumber > 0)
        {
            GUI.Label(new Rect(0, Scale.H(110), gui.width, Scale.H(40)), gameController.DungeonName(levelController.levelNumber), Scale.Style("Big", "Bold", "Middle"));
        }
        else if (levelController.levelNumber == -1) 
        {
            GUI.Label(new Rect(0, Scale.H(110), gui.width, Scale.H(40)), Loca.Text("credits"), Scale.Style("Big", "Bold", "Middle"));
        }
        else if (levelController.levelNumber == -2)
        {
            GUI.Label(new Rect(0, Scale.H(110), gui.width, Scale.H(40)), Loca.Text("tutorial"), Scale.Style("Big", "Bold", "Middle"));
        }

        // Coordinates inside RenderMedals are relative to this area, which starts just below the
        // title separator.
        GUILayout.BeginArea(new Rect(0, Scale.H(151), gui.width, Scale.H(250)));
        RenderMedals();
        GUILayout.EndArea();

        // Starting the level is left to LevelController; this class only ever sets showStartScreen
        // to true, in Init.
        if (GUI.Button(new Rect(gui.width / 2 - Scale.W(25), Scale.H(314), Scale.H(50), Scale.H(50)), gui.playIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            levelController.StartLevel();
        }

        GUI.Box(new Rect(0, Scale.H(372), gui.width, Scale.H(32)), gui.garnetorLogoSmall, "none");

        musicSwitch.RenderSimple();   // Ton Aus
        GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(1)), gui.trennlinieWeiss); // Trennlinien
        GUI.DrawTexture(new Rect(0, Scale.H(150), gui.width, Scale.H(1)), gui.trennlinieWeiss); 
        GUI.DrawTexture(new Rect(0, Scale.H(270), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(310), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(368), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(408), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    }

    /// <summary>
    /// Draws the three achievement labels in fixed columns, with a done icon beside each one the
    /// achievement record marks as earned; it reads the achievement field, so SetAchievements must
    /// have run first.
    /// </summary>
    void RenderAchievements()
    {
        GUI.Label(new Rect(Scale.W(5), 0, Scale.W(126), Scale.H(40)), Loca.Text("Perfect"), Scale.Style("Small", "Light", "Left"));
        if (achievement.hasPerfect) GUI.DrawTexture(new Rect(Scale.W(55), 3, Scale.H(32), Scale.H(32)), gui.doneIcon);
        
        GUI.Label(new Rect(Scale.W(112), 0, Scale.W(126), Scale.H(40)), Loca.Text("3Points"), Scale.Style("Small", "Light", "Left"));
        if (achievement.hasPoints) GUI.DrawTexture(new Rect(Scale.W(170), 3, Scale.H(32), Scale.H(32)), gui.doneIcon);

        GUI.Label(new Rect(Scale.W(227), 0, Scale.W(126), Scale.H(40)), Loca.Text("Master"), Scale.Style("Small", "Light", "Left"));
        if (achievement.hasMaster) GUI.DrawTexture(new Rect(Scale.W(275), 3, Scale.H(32), Scale.H(32)), gui.doneIcon);           
    }
       
    /// <summary>
    /// Expects to run inside an outer GUILayout area; its own area starts at gui.width / 2 -
    /// W(160), which centres the block around a 320-wide layout.
    /// </summary>
    void RenderMedals()
    {
        GUILayout.BeginArea(new Rect(gui.width / 2 - Scale.W(160), 0, gui.width, Scale.H(250)));
        //  Zeiten

        if (UnityEngine.Screen.width / 320f >= 2) // ipad
        {
            GUI.Label(new Rect(Scale.W(200), -7, Scale.W(100), Scale.H(40)), goldTime, "GoldTimeBig"); //  Medal zeiten nebeneinander
            GUI.Label(new Rect(Scale.W(200), Scale.H(33), Scale.W(100), Scale.H(40)), silverTime, "SilverTimeBig");
            GUI.Label(new Rect(Scale.W(200), Scale.H(73), Scale.W(100), Scale.H(40)), bronzeTime, "BronzeTimeBig");
        }
        else
        {
            GUI.Label(new Rect(Scale.W(200), -7, Scale.W(100), Scale.H(40)), goldTime, "GoldTime");  // iohone
            GUI.Label(new Rect(Scale.W(200), Scale.H(33), Scale.W(100), Scale.H(40)), silverTime, "SilverTime");
            GUI.Label(new Rect(Scale.W(200), Scale.H(73), Scale.W(100), Scale.H(40)), bronzeTime, "BronzeTime");
        }

        //  Sterne

        GUI.DrawTexture(new Rect(Scale.W(140), Scale.H(8), Scale.H(32), Scale.H(32)), gui.levelPointIcon);
        // With the icon above, these six icons form rows of three, two and one, beside the gold,
        // silver and bronze times.
        GUI.DrawTexture(new Rect(Scale.W(170), Scale.H(8), Scale.H(32), Scale.H(32)), gui.levelPointIcon);
        GUI.DrawTexture(new Rect(Scale.W(200), Scale.H(8), Scale.H(32), Scale.H(32)), gui.levelPointIcon);
        GUI.DrawTexture(new Rect(Scale.W(170), Scale.H(45), Scale.H(32), Scale.H(32)), gui.levelPointIcon);
        GUI.DrawTexture(new Rect(Scale.W(200), Scale.H(45), Scale.H(32), Scale.H(32)), gui.levelPointIcon);
        GUI.DrawTexture(new Rect(Scale.W(200), Scale.H(83), Scale.H(32), Scale.H(32)), gui.levelPointIcon);

        // Shown only when Init found a non-zero best time.
        if (showRecord)                             //  eigene Zeit
        {
            GUI.Label(new Rect(Scale.W(5), Scale.H(87), Scale.W(100), Scale.H(40)), Loca.Text("record"), Scale.Style("Small", "Light", "Left"));
            GUI.Label(new Rect(Scale.W(100), Scale.H(87), Scale.W(100), Scale.H(40)), myBestTimeString, Scale.Style("Small", "Light", "Left"));
        }

        GUILayout.EndArea();
    }

    /// <summary>
    /// Draws the pause panel with the medal block and four buttons: exit to the start menu,
    /// options, retry, and a play button that calls levelController.PauseLevel.
    /// </summary>
    void RenderPauseScreen()
    {
        GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(260)), gui.hintergrundGrau); // Rundungen oben und unten Hauptfeld
        GUI.Box(new Rect(0, Scale.H(110), gui.width, Scale.H(40)), Loca.Text("pause"), Scale.Style("Big", "Bold", "Middle"));

        // This area stays open around the buttons, so their y of H(125) counts from the area's top
        // at H(150) and puts them below the medal block.
        GUILayout.BeginArea(new Rect(0, Scale.H(150), gui.width, Scale.H(250)));
        RenderMedals();

        if (GUI.Button(new Rect(gui.width / 2 - Scale.W(110), Scale.H(125), Scale.H(50), Scale.H(50)), gui.exitIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            gameController.LoadStartMenu();
        }
        if (GUI.Button(new Rect(gui.width / 2 - Scale.W(55), Scale.H(125), Scale.H(50), Scale.H(50)), gui.optionsIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            // The level UI is hidden before the options GUI is enabled; Reactivate shows it again.
            levelController.levelUI.Hide();
            gui.EnableGui("OptionsGUI");
        }
        if (GUI.Button(new Rect(gui.width / 2 + Scale.W(5), Scale.H(125), Scale.H(50), Scale.H(50)), gui.retryIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            gameController.RetryLevel(levelController.levelNumber);
        }
        if (GUI.Button(new Rect(gui.width / 2 + Scale.W(60), Scale.H(125), Scale.H(50), Scale.H(50)), gui.playIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            levelController.PauseLevel();
        }

        GUILayout.EndArea();
        GUI.Box(new Rect(0, Scale.H(334), gui.width, Scale.H(32)), gui.garnetorLogoSmall, "none");
        GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(1)), gui.trennlinieWeiss); // Trennlinien
        GUI.DrawTexture(new Rect(0, Scale.H(150), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(270), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(330), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(370), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    }

    /// <summary>
    /// Hides the level UI each time it is drawn, then shows the title, the time rows chosen by
    /// endScreenStatus, the XP progress and the navigation buttons.
    /// </summary>
    void RenderEndScreen()
    {
        levelController.levelUI.Hide();
        GUI.DrawTexture(new Rect(0, Scale.H(70), gui.width, Scale.H(240)), gui.hintergrundGrau); // Rundungen oben und unten Hauptfeld

        if (levelController.levelNumber > 0)
        {
            GUI.Box(new Rect(0, Scale.H(70), gui.width, Scale.H(40)), gameController.DungeonName(levelController.levelNumber), Scale.Style("Big", "Bold", "Middle"));
        }
        else if (levelController.levelNumber  == -1)
        {
            GUI.Label(new Rect(0, Scale.H(70), gui.width, Scale.H(40)), Loca.Text("credits"), Scale.Style("Big", "Bold", "Middle"));
        }
        else if (levelController.levelNumber == -2)
        {
            GUI.Label(new Rect(0, Scale.H(70), gui.width, Scale.H(40)), Loca.Text("tutorial"), Scale.Style("Big", "Bold", "Middle"));
        }
        // NoMinTime sets the run against the bronze time, NoBestTime sets it against the stored
        // record, and BestTime shows the new record with one point icon per point achieved.
        switch (endScreenStatus)
        {
            case "NoMinTime":
                GUI.Label(new Rect(Scale.W(10), Scale.H(120), gui.width - Scale.W(170), Scale.H(40)), Loca.Text("your time"), Scale.Style("Big", "Light", "Right"));
                GUI.Label(new Rect(Scale.W(160), Scale.H(120), Scale.W(90), Scale.H(40)), levelController.actualTimeString, "BigAlignRightWhite");
                GUI.Label(new Rect(Scale.W(10), Scale.H(160), gui.width - Scale.W(170), Scale.H(40)), Loca.Text("min time"), Scale.Style("Big", "Light", "Right"));
                GUI.Label(new Rect(Scale.W(160), Scale.H(160), Scale.W(90), Scale.H(40)), bronzeTime, Scale.Style("Big", "Light", "Right"));
                break;
            case "NoBestTime":
                GUI.Label(new Rect(Scale.W(10), Scale.H(120), gui.width - Scale.W(170), Scale.H(40)), Loca.Text("your time"), Scale.Style("Big", "Light", "Right"));
                GUI.Label(new Rect(Scale.W(160), Scale.H(120), Scale.W(90), Scale.H(40)), levelController.actualTimeString, Scale.Style("Big", "Light", "Right"));
                GUI.Label(new Rect(Scale.W(10), Scale.H(160), gui.width - Scale.W(170), Scale.H(40)), Loca.Text("record"), Scale.Style("Big", "Light", "Right"));
                GUI.Label(new Rect(Scale.W(160), Scale.H(160), Scale.W(90), Scale.H(40)), myBestTimeString, Scale.Style("Big", "Light", "Right"));
                break;
            case "BestTime":
                GUI.Label(new Rect(Scale.W(10), Scale.H(120), gui.width - Scale.W(170), Scale.H(40)), Loca.Text("new record"), Scale.Style("Big", "Light", "Right"));
                GUI.Label(new Rect(Scale.W(160), Scale.H(120), Scale.W(90), Scale.H(40)), levelController.actualTimeString, Scale.Style("Big", "Light", "Right"));
                // Icon i is drawn at W(85) + i * W(30), so 3 points place the icons at W(115),
                // W(145) and W(175).
                for (float i = 1; i <= pointsAchieved; i++)
                {
                    GUI.DrawTexture(new Rect(Scale.W(85) + i * Scale.W(30), Scale.H(157), Scale.H(30), Scale.H(30)), gui.levelPointIcon);
                }
                break;
        }

        // XP still needed for the next level: LevelUpNext 500 with Xp 320 shows "next 180".
        int xpToLevel = player.LevelUpNext - player.Xp;
        GUI.Label(new Rect(Scale.W(5), Scale.H(200), Scale.W(100), Scale.H(35)), Loca.Text("level") + " " + player.Level, Scale.Style("Big", "Light", "Middle"));
        GUI.Label(new Rect(0, Scale.H(200), gui.width, Scale.H(35)), "+ "+player.XpNew +" "+Loca.Text("XP"), Scale.Style("Big", "Light", "Middle"));
        GUI.Label(new Rect(gui.width - Scale.W(100), Scale.H(200), Scale.W(100), Scale.H(35)), "next " +xpToLevel , Scale.Style("Big", "Light", "Middle"));
        GUI.DrawTexture(new Rect(0, Scale.H(233), gui.width, Scale.H(2)), gui.trennlinieWeiss);
        // The bar's width is gui.width scaled by player.XpProgress.
        GUI.DrawTexture(new Rect(0, Scale.H(235), gui.width * player.XpProgress, Scale.H(4)), gui.progressBar);
        GUI.DrawTexture(new Rect(0, Scale.H(239), gui.width, Scale.H(2)), gui.trennlinieWeiss);
        if (GUI.Button(new Rect(Scale.W(60), Scale.H(250), Scale.H(50), Scale.H(50)), gui.exitIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            gameController.LoadSelector();
        }
        if (GUI.Button(new Rect(Scale.W(135), Scale.H(250), Scale.H(50), Scale.H(50)), gui.retryIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            gameController.RetryLevel(levelController.levelNumber);
        }
        // Because && short-circuits, the next-level button is not drawn at all while the next
        // level is locked.
        if (!isNextLevelLocked && GUI.Button(new Rect(Scale.W(210), Scale.H(250), Scale.H(50), Scale.H(50)), gui.playIcon, "SmallButton"))
        {
            gui.OnButtonPressed();
            // The notice names the following level: finishing level 7 shows "Loading Dungeon 8".
            gameController.dialog.Notify("Loading Dungeon " + (levelController.levelNumber + 1));
            gameController.LoadNextLevel(levelController.levelNumber);
        }
        GUI.DrawTexture(new Rect(0, Scale.H(70), gui.width, Scale.H(1)), gui.trennlinieWeiss); // Trennlinien
        GUI.DrawTexture(new Rect(0, Scale.H(110), gui.width, Scale.H(1)), gui.trennlinieWeiss);
        GUI.DrawTexture(new Rect(0, Scale.H(310), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    }

    /// <summary>
    /// Draws row i of a ranked list, a label reading i + 1 with a separator at i * H(40); for
    /// example i = 2 gives "3." at H(80).
    /// </summary>
    void RenderLeaderboard(int i)
    {
        GUI.Label(new Rect(0, i * Scale.H(40), Scale.W(40), Scale.H(40)), (i + 1) + ".", Scale.Style("Big", "Light", "Middle"));
        GUI.DrawTexture(new Rect(0, i * Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    }

    /// <summary>
    /// Message display is switched off until one of the two coroutines switches it back on after
    /// its three-second wait. Levels below 1 bypass the player manager and the end screen, while
    /// the others report their time and crash state and continue in OnLevelEndResult.
    /// </summary>
    public void EndLevel()
    {
        gameController.dialog.showMessages = false;
        if (levelController.levelNumber < 1)
        {
            
            StartCoroutine(EndHelpLevel());
        }
        else // for all other levels
        {
            // The callback target is passed as the string "OnLevelEndResult", so it has to match
            // that method's name.
            gameController.playerManager.LevelDone(levelController.levelNumber, levelController.actualTime, levelController.hasBallCrashed, new Callback(this, "OnLevelEndResult"));
        }  
        // Points are computed at once, whatever the player manager later returns, and they pick
        // the end sound; values outside 0 to 3 play nothing.
        pointsAchieved = gameController.GetLevelPoints(levelController.levelNumber, levelController.actualTime);

        switch (pointsAchieved)
        {
            case 0:
                AudioSource.PlayClipAtPoint(gui.endSoundLoose, transform.position, gameController.GetSoundVolume());
                break;
            case 1:
                AudioSource.PlayClipAtPoint(gui.endSoundBronze, transform.position, gameController.GetSoundVolume());
                break;
            case 2:
                AudioSource.PlayClipAtPoint(gui.endSoundSilver, transform.position, gameController.GetSoundVolume());
                break;
            case 3:
                AudioSource.PlayClipAtPoint(gui.endSoundGold, transform.position, gameController.GetSoundVolume());
                break;
        }
    }

    /// <summary>
    /// For levels numbered below 1: after three seconds it turns message display back on and
    /// returns to the start menu without showing the end screen.
    /// </summary>
    private IEnumerator EndHelpLevel()
    {
        yield return new WaitForSeconds(3f);
        gameController.dialog.showMessages = true;
        gameController.LoadStartMenu();

    }


    /// <summary>
    /// Runs once the player manager has finished: it refreshes the player, reloads the achievements
    /// and starts the delayed end screen setup.
    /// </summary>
    void OnLevelEndResult()
    {
        gameController.SetPlayer();
        SetAchievements();        
        StartCoroutine(WaitAndEnd());
    }

    /// <summary>
    /// After three seconds it decides endScreenStatus and whether the next-level button is
    /// available, and it sets showEndScreen only after that, so the screen never draws with an old
    /// status.
    /// </summary>
    private IEnumerator WaitAndEnd()
    {
        yield return new WaitForSeconds(3f);
        gameController.dialog.showMessages = true;

        bool hasRecord = false;
        isNextLevelLocked = false;
        // A stored best of zero counts as a record, so a first completed run is one; with a best
        // of 42.5, a run of 40.1 is a record and a run of 45 is not.
        if (myBestTime == 0 || levelController.actualTime < myBestTime)
        {
            hasRecord = true;
        }

        // Default for a run that met the minimum time without beating the record.
        endScreenStatus = "NoBestTime";
        if (gameController.HasMinTime(levelController.levelNumber))
        {            
            if (hasRecord)
            {
                endScreenStatus = "BestTime";
            }

            if (gameController.IsLastLevel(levelController.levelNumber))
            {
                if (gameController.HasMaxPoints())
                {                    
                }
            }
            else if (Settings.Lite && levelController.levelNumber == 10)
            {
                // With Settings.Lite set, the next-level button is hidden after level 10.
                isNextLevelLocked = true;
            }
            else if (gameController.LevelLocked(levelController.levelNumber + 1))
            {
                // A locked next level opens a dialog that puts its pack's required player level
                // and total points into the localised text.
                LevelPack nextPack = gameController.LevelPack(levelController.levelNumber + 1);
                string text = string.Format(Loca.Text("gate locked text"), nextPack.MinPlayerLevel, nextPack.MinTotalPoints);
                string title = Loca.Text("gate locked header");
                gameController.dialog.Confirm(title, text);
                isNextLevelLocked = true;                // render next level gate 
            }
        }
        else
        {
            // Missing the minimum time opens a try-again dialog showing the bronze time and hides
            // the next-level button.
            endScreenStatus = "NoMinTime";
            string text = string.Format(Loca.Text("try again text"), bronzeTime);
            string title = Loca.Text("try again header");
            gameController.dialog.Confirm(title, text);
            isNextLevelLocked = true;
        }     

        showEndScreen = true;
        // Scores are submitted after the end screen has been switched on.
        gameController.playerManager.SubmitScores();
    }
}
