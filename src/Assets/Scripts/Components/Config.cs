/*
 * Builds and holds the game's lookup tables: medal times per level, level packs, achievement ids
 * and challenge ids, plus an access token. The parameterless constructor fills them from
 * hard-coded tables and uses Settings to pick the HD, Lite or default set. The Hashtable
 * constructor instead loads medal times, level packs and the token through Map. Points,
 * levelForXp, xpForLevel and xpForLevelPoints turn play results into medal points and experience,
 * and Points reads medalTimes for the level being scored. Every table is a Dictionary filled with
 * Add, so a repeated key in any builder or in the mapped data throws instead of overwriting.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class Config {

    /// <summary>
    /// Keyed by level number; Points indexes it directly, so every level that can be scored needs
    /// an entry.
    /// </summary>
    Dictionary<int, MedalTime> medalTimes;
    /// <summary>
    /// Keyed by pack index 0 to 4 when built in code, or by the converted Hashtable keys when
    /// mapped.
    /// </summary>
    Dictionary<int, LevelPack> levelPacks;
    /// <summary>
    /// Maps names in the Category_number form that Achievement.Name builds to id strings.
    /// </summary>
    Dictionary<string, string> achievements;
    /// <summary>
    /// Maps a challenge id string to its Challenge; GetChallenge looks ids up here.
    /// </summary>
    Dictionary<string, Challenge> challenges;
    /// <summary>
    /// Set only by Map or the AccessToken setter.
    /// </summary>
    string accessToken;

    /// <summary>
    /// Only medalTimes and levelPacks are created before Map fills them, so achievements and
    /// challenges stay null on this path unless set through their properties. The data must hold
    /// Hashtable values under "medalTimes" and "levelPacks", because a missing one leaves the
    /// foreach in Map with null to iterate.
    /// </summary>
    public Config(Hashtable data) {
        this.medalTimes = new Dictionary<int, MedalTime>();
        this.levelPacks = new Dictionary<int, LevelPack>();
        Map(data);
    }

    /// <summary>
    /// Builds every table from the hard-coded data; accessToken stays null on this path.
    /// </summary>
    public Config() {

        // Level packs come first and read Settings.Lite themselves, so they do not depend on the
        // branch below.
        createLevelPacks();

        // HD is tested before Lite, so a build that reports both gets the HD tables. Each branch
        // fills medal times, achievements and challenges from one version, which keeps their level
        // ranges together: levels 1 to 10 for Lite and 1 to 50 otherwise.
        if (Settings.Version == Version.Hd) {
            createMedalTimesHD();
            createAchievementsHD();
            createChallengesHD();
        } else if (Settings.Lite) {
            createMedalTimesLite();
            createAchievementsLite();
            createChallengesLite();
        } else {
            createMedalTimes();
            createAchievements();
            createChallenges();
        }
    }

    /// <summary>
    /// The setters replace a whole table; Points and GetChallenge read whichever table is current
    /// at call time.
    /// </summary>
    public Dictionary<int, MedalTime> MedalTimes {
        get { return medalTimes; }
        set { medalTimes = value; }
    }

    public Dictionary<int, LevelPack> LevelPacks {
        get { return levelPacks; }
        set { levelPacks = value; }
    }

    public Dictionary<string, string> Achievements {
        get { return achievements; }
        set { achievements = value; }
    }

    public Dictionary<string, Challenge> Challenges {
        get { return challenges; }
        set { challenges = value; }
    }

    public string AccessToken {
        get { return accessToken; }
        set { accessToken = value; }
    }

	/// <summary>
	/// Lite set: 10 challenges, one for each level 1 to 10. Each builder creates a new dictionary,
	/// dropping any earlier entries.
	/// </summary>
	void createChallengesLite() {
		
		this.challenges = new Dictionary<string, Challenge>();
		
		addChallenge("1604855005", 1);
		addChallenge("1604815313", 2);
		addChallenge("1604885124", 3);
		addChallenge("1604845780", 4);
		addChallenge("1604888386", 5);
		addChallenge("1604894221", 6);
		addChallenge("1604822906", 7);
		addChallenge("1604801940", 8);
		addChallenge("1604855521", 9);
		addChallenge("1604878365", 10);
	}

    /// <summary>
    /// HD set: 50 challenges for levels 1 to 50.
    /// </summary>
    void createChallengesHD() {

        this.challenges = new Dictionary<string, Challenge>();

        addChallenge("1572854667", 1);
        addChallenge("1572868199", 2);
        addChallenge("1572857791", 3);
        addChallenge("1572895365", 4);
        addChallenge("1572857828", 5);
        addChallenge("1572883440", 6);
        addChallenge("1572878559", 7);
        addChallenge("1572955018", 8);
        addChallenge("1572941199", 9);
        addChallenge("1572911537", 10);
        addChallenge("1572896853", 11);
        addChallenge("1572962016", 12);
        addChallenge("1572935613", 13);
        addChallenge("1572881917", 14);
        addChallenge("1572955241", 15);
        addChallenge("1572931279", 16);
        addChallenge("1572942267", 17);
        addChallenge("1572633904", 18);
        addChallenge("1572890869", 19);
        addChallenge("1572951406", 20);
        addChallenge("1573079084", 21);
        addChallenge("1573059411", 22);
        addChallenge("1573026529", 23);
        addChallenge("1572938848", 24);
        addChallenge("1573017957", 25);
        addChallenge("1573103057", 26);
        addChallenge("1572988662", 27);
        addChallenge("1573000951", 28);
        addChallenge("1573089296", 29);
        addChallenge("1572988706", 30);
        addChallenge("1573060586", 31);
        addChallenge("1573102241", 32);
        addChallenge("1573126036", 33);
        addChallenge("1572787986", 34);
        addChallenge("1573021808", 35);
        addChallenge("1573052965", 36);
        addChallenge("1573029801", 37);
        addChallenge("1573093221", 38);
        addChallenge("1573040817", 39);
        addChallenge("1572968930", 40);
        addChallenge("1573070806", 41);
        addChallenge("1573078889", 42);
        addChallenge("1573109455", 43);
        addChallenge("1573080903", 44);
        addChallenge("1573133062", 45);
        addChallenge("1573057571", 46);
        addChallenge("1573079413", 47);
        addChallenge("1573156015", 48);
        addChallenge("1573089791", 49);
        addChallenge("1573126615", 50);
    }
    
    /// <summary>
    /// Default set: 50 challenges for levels 1 to 50, with id strings different from the HD set.
    /// </summary>
    void createChallenges() {
        
        this.challenges = new Dictionary<string, Challenge>();
        
        addChallenge("1459256244", 1);
        addChallenge("1493512428", 2);
        addChallenge("1493529128", 3);
        addChallenge("1493523169", 4);
        addChallenge("1493448546", 5);
        addChallenge("1493505463", 6);
        addChallenge("1493439562", 7);
        addChallenge("1493237774", 8);
        addChallenge("1493489483", 9);
        addChallenge("1493522245", 10);
        addChallenge("1493390913", 11);
        addChallenge("1493363922", 12);
        addChallenge("1493520138", 13);
        addChallenge("1493540134", 14);
        addChallenge("1493444849", 15);
        addChallenge("1493363927", 16);
        addChallenge("1493501317", 17);
        addChallenge("1493496505", 18);
        addChallenge("1493484562", 19);
        addChallenge("1493543030", 20);
        addChallenge("1493562008", 21);
        addChallenge("1493480940", 22);
        addChallenge("1493427778", 23);
        addChallenge("1493460786", 24);
        addChallenge("1493453562", 25);
        addChallenge("1493545071", 26);
        addChallenge("1493392432", 27);
        addChallenge("1493483572", 28);
        addChallenge("1493564020", 29);
        addChallenge("1493425757", 30);
        addChallenge("1493553165", 31);
        addChallenge("1493465986", 32);
        addChallenge("1493487621", 33);
        addChallenge("1493447834", 34);
        addChallenge("1493492826", 35);
        addChallenge("1493483599", 36);
        addChallenge("1493455606", 37);
        addChallenge("1493504559", 38);
        addChallenge("1493412800", 39);
        addChallenge("1493489604", 40);
        addChallenge("1493516458", 41);
        addChallenge("1493512763", 42);
        addChallenge("1493560182", 43);
        addChallenge("1493499823", 44);
        addChallenge("1493553275", 45);
        addChallenge("1493504616", 46);
        addChallenge("1493508365", 47);
        addChallenge("1493490878", 48);
        addChallenge("1493571070", 49);
        addChallenge("1493496675", 50);
    }

    /// <summary>
    /// Only level is set on the new Challenge, so its id field stays null and its time stays 0; the
    /// id exists only as the dictionary key, and a repeated id throws on Add.
    /// </summary>
    void addChallenge(string id, int level) {
        this.challenges.Add(id, new Challenge  {
            level = level
        });
    }

    /// <summary>
    /// Lite achievements: PlayerLevel 0 and 1, PlayerPoints 0, PackMaster 0 and DungeonMaster 1 to
    /// 10. There are no PackUnlock entries, so those names have no id on Lite.
    /// </summary>
    void createAchievementsLite() {
        
        this.achievements = new Dictionary<string, string>();
        
        //Player Level
        this.achievements.Add("PlayerLevel_0", "1604656889");
        this.achievements.Add("PlayerLevel_1", "1604740693");

        //Player Points
        this.achievements.Add("PlayerPoints_0", "1604809177");

        //Pack Master
        this.achievements.Add("PackMaster_0", "1604809224");

        //Dungeon Master
        this.achievements.Add("DungeonMaster_1", "1604826030");
        this.achievements.Add("DungeonMaster_2", "1604743251");
        this.achievements.Add("DungeonMaster_3", "1604827015");
        this.achievements.Add("DungeonMaster_4", "1604797254");
        this.achievements.Add("DungeonMaster_5", "1604796344");
        this.achievements.Add("DungeonMaster_6", "1604795462");
        this.achievements.Add("DungeonMaster_7", "1604800368");
        this.achievements.Add("DungeonMaster_8", "1604747452");
        this.achievements.Add("DungeonMaster_9", "1604796372");
        this.achievements.Add("DungeonMaster_10", "1604735993");
    }

    /// <summary>
    /// HD achievements: PlayerLevel, PlayerPoints and PackMaster 0 to 4, PackUnlock 1 to 4 and
    /// DungeonMaster 1 to 50, matching the 50 HD levels.
    /// </summary>
    void createAchievementsHD() {

        this.achievements = new Dictionary<string, string>();

        //Player Level
        this.achievements.Add("PlayerLevel_0", "1572600155");
        this.achievements.Add("PlayerLevel_1", "1572524754");
        this.achievements.Add("PlayerLevel_2", "1572510800");
        this.achievements.Add("PlayerLevel_3", "1572571569");
        this.achievements.Add("PlayerLevel_4", "1572621202");

        //Player Points
        this.achievements.Add("PlayerPoints_0", "1572636215");
        this.achievements.Add("PlayerPoints_1", "1572650030");
        this.achievements.Add("PlayerPoints_2", "1572622257");
        this.achievements.Add("PlayerPoints_3", "1572602297");
        this.achievements.Add("PlayerPoints_4", "1572498980");

        //Pack Master
        this.achievements.Add("PackMaster_0", "1572582797");
        this.achievements.Add("PackMaster_1", "1572661189");
        this.achievements.Add("PackMaster_2", "1572636466");
        this.achievements.Add("PackMaster_3", "1572662119");
        this.achievements.Add("PackMaster_4", "1572628322");

        //Pack Unlock
        this.achievements.Add("PackUnlock_1", "1572623659");
        this.achievements.Add("PackUnlock_2", "1572568999");
        this.achievements.Add("PackUnlock_3", "1572454608");
        this.achievements.Add("PackUnlock_4", "1572677072");

        //Dungeon Master
        this.achievements.Add("DungeonMaster_1", "1572636835");
        this.achievements.Add("DungeonMaster_2", "1572694050");
        this.achievements.Add("DungeonMaster_3", "1572690095");
        this.achievements.Add("DungeonMaster_4", "1572684289");
        this.achievements.Add("DungeonMaster_5", "1572575744");
        this.achievements.Add("DungeonMaster_6", "1572664514");
        this.achievements.Add("DungeonMaster_7", "1572605801");
        this.achievements.Add("DungeonMaster_8", "1572602867");
        this.achievements.Add("DungeonMaster_9", "1572536483");
        this.achievements.Add("DungeonMaster_10", "1572684384");
        this.achievements.Add("DungeonMaster_11", "1572689232");
        this.achievements.Add("DungeonMaster_12", "1572623932");
        this.achievements.Add("DungeonMaster_13", "1572705154");
        this.achievements.Add("DungeonMaster_14", "1572563876");
        this.achievements.Add("DungeonMaster_15", "1572696264");
        this.achievements.Add("DungeonMaster_16", "1572661608");
        this.achievements.Add("DungeonMaster_17", "1572672445");
        this.achievements.Add("DungeonMaster_18", "1572705283");
        this.achievements.Add("DungeonMaster_19", "1572652804");
        this.achievements.Add("DungeonMaster_20", "1572640716");
        this.achievements.Add("DungeonMaster_21", "1572670908");
        this.achievements.Add("DungeonMaster_22", "1572682888");
        this.achievements.Add("DungeonMaster_23", "1572708195");
        this.achievements.Add("DungeonMaster_24", "1572716163");
        this.achievements.Add("DungeonMaster_25", "1572626888");
        this.achievements.Add("DungeonMaster_26", "1572581886");
        this.achievements.Add("DungeonMaster_27", "1572740157");
        this.achievements.Add("DungeonMaster_28", "1572712241");
        this.achievements.Add("DungeonMaster_29", "1572677467");
        this.achievements.Add("DungeonMaster_30", "1572690441");
        this.achievements.Add("DungeonMaster_31", "1572736246");
        this.achievements.Add("DungeonMaster_32", "1572719333");
        this.achievements.Add("DungeonMaster_33", "1572709186");
        this.achievements.Add("DungeonMaster_34", "1572735321");
        this.achievements.Add("DungeonMaster_35", "1572723714");
        this.achievements.Add("DungeonMaster_36", "1572750354");
        this.achievements.Add("DungeonMaster_37", "1572746207");
        this.achievements.Add("DungeonMaster_38", "1572337892");
        this.achievements.Add("DungeonMaster_39", "1572751208");
        this.achievements.Add("DungeonMaster_40", "1572731369");
        this.achievements.Add("DungeonMaster_41", "1572543683");
        this.achievements.Add("DungeonMaster_42", "1572704541");
        this.achievements.Add("DungeonMaster_43", "1572672909");
        this.achievements.Add("DungeonMaster_44", "1572738396");
        this.achievements.Add("DungeonMaster_45", "1572422991");
        this.achievements.Add("DungeonMaster_46", "1572761457");
        this.achievements.Add("DungeonMaster_47", "1572760475");
        this.achievements.Add("DungeonMaster_48", "1572800015");
        this.achievements.Add("DungeonMaster_49", "1572784175");
        this.achievements.Add("DungeonMaster_50", "1572783286");
    }

    /// <summary>
    /// Default achievements use the same names as HD, mapped to different id strings.
    /// </summary>
    void createAchievements() {
        
        this.achievements = new Dictionary<string, string>();
        
        //Player Level
        this.achievements.Add("PlayerLevel_0", "1459534488");
        this.achievements.Add("PlayerLevel_1", "1459541536");
        this.achievements.Add("PlayerLevel_2", "1459275716");
        this.achievements.Add("PlayerLevel_3", "1459573140");
        this.achievements.Add("PlayerLevel_4", "1459553339");

        //Player Points
        this.achievements.Add("PlayerPoints_0", "1459436240");
        this.achievements.Add("PlayerPoints_1", "1459471602");
        this.achievements.Add("PlayerPoints_2", "1459468252");
        this.achievements.Add("PlayerPoints_3", "1459485202");
        this.achievements.Add("PlayerPoints_4", "1459410754");

        //Pack Master
        this.achievements.Add("PackMaster_0", "1459268397");
        this.achievements.Add("PackMaster_1", "1459239562");
        this.achievements.Add("PackMaster_2", "1459279131");
        this.achievements.Add("PackMaster_3", "1459218606");
        this.achievements.Add("PackMaster_4", "1459209616");
        
        //Pack Unlock
        this.achievements.Add("PackUnlock_1", "1459329469");
        this.achievements.Add("PackUnlock_2", "1459489226");
        this.achievements.Add("PackUnlock_3", "1459470593");
        this.achievements.Add("PackUnlock_4", "1459410718");
        
        //Dungeon Master
        this.achievements.Add("DungeonMaster_1", "1457653355");
        this.achievements.Add("DungeonMaster_2", "1457569734");
        this.achievements.Add("DungeonMaster_3", "1457700046");
        this.achievements.Add("DungeonMaster_4", "1457538924");
        this.achievements.Add("DungeonMaster_5", "1457657262");
        this.achievements.Add("DungeonMaster_6", "1457630585");
        this.achievements.Add("DungeonMaster_7", "1457684201");
        this.achievements.Add("DungeonMaster_8", "1457707026");
        this.achievements.Add("DungeonMaster_9", "1457661877");
        this.achievements.Add("DungeonMaster_10", "1457671292");
        this.achievements.Add("DungeonMaster_11", "1459281798");
        this.achievements.Add("DungeonMaster_12", "1459311307");
        this.achievements.Add("DungeonMaster_13", "1459243764");
        this.achievements.Add("DungeonMaster_14", "1459284472");
        this.achievements.Add("DungeonMaster_15", "1459322190");
        this.achievements.Add("DungeonMaster_16", "1459325155");
        this.achievements.Add("DungeonMaster_17", "1459294469");
        this.achievements.Add("DungeonMaster_18", "1459218858");
        this.achievements.Add("DungeonMaster_19", "1459047701");
        this.achievements.Add("DungeonMaster_20", "1459240482");
        this.achievements.Add("DungeonMaster_21", "1459318150");
        this.achievements.Add("DungeonMaster_22", "1459307351");
        this.achievements.Add("DungeonMaster_23", "1459277293");
        this.achievements.Add("DungeonMaster_24", "1459183819");
        this.achievements.Add("DungeonMaster_25", "1459316171");
        this.achievements.Add("DungeonMaster_26", "1459331066");
        this.achievements.Add("DungeonMaster_27", "1459143509");
        this.achievements.Add("DungeonMaster_28", "1459183822");
        this.achievements.Add("DungeonMaster_29", "1459292196");
        this.achievements.Add("DungeonMaster_30", "1459269755");
        this.achievements.Add("DungeonMaster_31", "1459121553");
        this.achievements.Add("DungeonMaster_32", "1459286457");
        this.achievements.Add("DungeonMaster_33", "1459299291");
        this.achievements.Add("DungeonMaster_34", "1459322233");
        this.achievements.Add("DungeonMaster_35", "1459260232");
        this.achievements.Add("DungeonMaster_36", "1459205720");
        this.achievements.Add("DungeonMaster_37", "1459198725");
        this.achievements.Add("DungeonMaster_38", "1459308330");
        this.achievements.Add("DungeonMaster_39", "1459322254");
        this.achievements.Add("DungeonMaster_40", "1459280615");
        this.achievements.Add("DungeonMaster_41", "1459278656");
        this.achievements.Add("DungeonMaster_42", "1459278659");
        this.achievements.Add("DungeonMaster_43", "1459266783");
        this.achievements.Add("DungeonMaster_44", "1459303272");
        this.achievements.Add("DungeonMaster_45", "1459339059");
        this.achievements.Add("DungeonMaster_46", "1459227888");
        this.achievements.Add("DungeonMaster_47", "1459313072");
        this.achievements.Add("DungeonMaster_48", "1459192745");
        this.achievements.Add("DungeonMaster_49", "1459258648");
        this.achievements.Add("DungeonMaster_50", "1459312337");
    }

    /// <summary>
    /// Adds entries to the existing dictionaries, so it must run after they are created. Calling it
    /// a second time with the same keys throws on the duplicate Add.
    /// </summary>
    public void Map(Hashtable data) {
        
        Hashtable hashTimes = data["medalTimes"] as Hashtable;
        
        foreach(DictionaryEntry entry in hashTimes) {
            // Convert.ToInt32 accepts keys stored as strings or other numeric types, so "12"
            // becomes level 12. Each value goes to MedalTime as a Hashtable, or as null if it is
            // not one.
            medalTimes.Add(Convert.ToInt32(entry.Key), new MedalTime(entry.Value as Hashtable));
        }
        
        Hashtable hashPacks = data["levelPacks"] as Hashtable;
        
        foreach(DictionaryEntry entry in hashPacks) {
            levelPacks.Add(Convert.ToInt32(entry.Key), new LevelPack(entry.Value as Hashtable));
        }
        
        // Convert.ToString turns a missing token (null) into an empty string rather than null.
        accessToken = Convert.ToString(data["accessToken"]);
    }

      /// <summary>
      /// Creates packs 0 to 4, covering levels 1 to 50 in blocks of ten; the arguments after the
      /// name follow the comment below.
      /// </summary>
      void createLevelPacks() {
      
           this.levelPacks = new Dictionary<int, LevelPack>();

            //min level, max level, min player level, total points
            levelPacks.Add(0, new LevelPack(0, "LevelPack_0",   1, 10,  0, 0));

            if (Settings.Lite) {
               // Lite raises pack 1's total-points requirement from 15 to 80.
               levelPacks.Add(1, new LevelPack(1, "LevelPack_1",   11, 20, 5, 80));
            } else {
               levelPacks.Add(1, new LevelPack(1, "LevelPack_1",   11, 20, 5, 15));
            }

            // Packs 2 to 4 are added in every version, including Lite, whose medal times stop at
            // level 10.
            levelPacks.Add(2, new LevelPack(2, "LevelPack_2",   21, 30, 10, 30));
            levelPacks.Add(3, new LevelPack(3, "LevelPack_3",   31, 40, 15, 60));
            levelPacks.Add(4, new LevelPack(4, "LevelPack_4",   41, 50, 20, 80));
      }

	/// <summary>
	/// Lite medal times for levels 0 to 10. The times match the first ten levels of the other sets;
	/// only the id strings differ.
	/// </summary>
	void createMedalTimesLite() {
		
		this.medalTimes = new Dictionary<int, MedalTime>();
		
		// Level 0 gets a zero time and an empty id. Points returns before any lookup for levels
		// below 1, so it never reads this entry.
		addTime(0, 0f, string.Empty);
		addTime(1, 4f, "1604830171");
		addTime(2, 6f, "1604505895");
		addTime(3, 13f, "1604832164");
		addTime(4, 14f, "1604784413");
		addTime(5, 18f, "1604742933");
		addTime(6, 15f, "1604785729");
		addTime(7, 24f, "1604778807");
		addTime(8, 16f, "1604738854");
		addTime(9, 30f, "1604626979");
		addTime(10, 33f, "1604801432");
	}

    /// <summary>
    /// HD medal times for levels 0 to 50, with the same times as the default set.
    /// </summary>
    void createMedalTimesHD() {

        this.medalTimes = new Dictionary<int, MedalTime>();

        addTime(0, 0f, string.Empty);
        addTime(1, 4f, "1577303287");
        addTime(2, 6f, "1577227772");
        addTime(3, 13f, "1577329071");
        addTime(4, 14f, "1577299370");
        addTime(5, 18f, "1577158846");
        addTime(6, 15f, "1577200872");
        addTime(7, 24f, "1577259742");
        addTime(8, 16f, "1577266696");
        addTime(9, 30f, "1577328202");
        addTime(10, 33f, "1577284570");
        addTime(11, 34f, "1577306488");
        addTime(12, 32f, "1577318205");
        addTime(13, 37f, "1577256981");
        addTime(14, 16f, "1577247947");
        addTime(15, 48f, "1577149922");
        addTime(16, 25f, "1577303387");
        addTime(17, 50f, "1577336056");
        addTime(18, 26f, "1577235751");
        addTime(19, 49f, "1577222289");
        addTime(20, 55f, "1577323142");
        addTime(21, 54f, "1577164985");
        addTime(22, 38f, "1577344046");
        addTime(23, 30f, "1577242508");
        addTime(24, 47f, "1577356002");
        addTime(25, 26f, "1577303476");
        addTime(26, 27f, "1577261666");
        addTime(27, 44f, "1577235803");
        addTime(28, 42f, "1577287476");
        addTime(29, 79f, "1577350054");
        addTime(30, 18f, "1577334124");
        addTime(31, 54f, "1577352118");
        addTime(32, 37f, "1577287497");
        addTime(33, 32f, "1577294627");
        addTime(34, 35f, "1577209998");
        addTime(35, 59f, "1577340029");
        addTime(36, 38f, "1577332269");
        addTime(37, 52f, "1577332269");
        addTime(38, 37f, "1577227959");
        addTime(39, 18f, "1577306760");
        addTime(40, 44f, "1577286353");
        addTime(41, 48f, "1577311136");
        addTime(42, 72f, "1577289775");
        addTime(43, 53f, "1577356055");
        addTime(44, 57f, "1577323201");
        addTime(45, 61f, "1577335242");
        addTime(46, 73f, "1577305423");
        addTime(47, 25f, "1577307224");
        addTime(48, 49f, "1577302342");
        addTime(49, 80f, "1577308400");
        addTime(50, 12f, "1577230959");
    }

    /// <summary>
    /// Default medal times for levels 0 to 50.
    /// </summary>
    void createMedalTimes() {

        this.medalTimes = new Dictionary<int, MedalTime>();

        addTime(0, 0f, string.Empty);
        addTime(1, 4f, "1395114052");
        addTime(2, 6f, "1395795604");
        addTime(3, 13f, "1395823456");
        addTime(4, 14f, "1395776825");
        addTime(5, 18f, "1395789692");
        addTime(6, 15f, "1395882052");
        addTime(7, 24f, "1395813548");
        addTime(8, 16f, "1395823489");
        addTime(9, 30f, "1395874129");
        addTime(10, 33f, "1395795651");
        addTime(11, 34f, "1397748020");
        addTime(12, 32f, "1397642799");
        addTime(13, 37f, "1397662722");
        addTime(14, 16f, "1397646761");
        addTime(15, 48f, "1397692437");
        addTime(16, 25f, "1397697453");
        addTime(17, 50f, "1397643797");
        addTime(18, 26f, "1397704399");
        addTime(19, 49f, "1397648774");
        addTime(20, 55f, "1397635937");
        addTime(21, 54f, "1397631883");
        addTime(22, 38f, "1397732162");
        addTime(23, 30f, "1397735141");
        addTime(24, 47f, "1397720299");
        addTime(25, 26f, "1397667725");
        addTime(26, 27f, "1397655700");
        addTime(27, 44f, "1397722257");
        addTime(28, 42f, "1397631895");
        addTime(29, 79f, "1397669694");
        addTime(30, 18f, "1397660721");
        addTime(31, 54f, "1397726273");
        addTime(32, 37f, "1397636935");
        addTime(33, 32f, "1397692505");
        addTime(34, 35f, "1397739167");
        addTime(35, 59f, "1397685615");
        addTime(36, 38f, "1397669746");
        addTime(37, 52f, "1397756001");
        addTime(38, 37f, "1397679676");
        addTime(39, 18f, "1397740173");
        addTime(40, 44f, "1397699557");
        addTime(41, 48f, "1397747163");
        addTime(42, 72f, "1397732236");
        addTime(43, 53f, "1397754096");
        addTime(44, 57f, "1397683683");
        addTime(45, 61f, "1397754099");
        addTime(46, 73f, "1397650865");
        addTime(47, 25f, "1397645880");
        addTime(48, 49f, "1397728345");
        addTime(49, 80f, "1397709463");
        addTime(50, 12f, "1397658867");
    }

    /// <summary>
    /// The time is passed to MedalTime, which supplies the Bronze, Silver and Gold values that
    /// Points compares against. A repeated level throws on Add.
    /// </summary>
    void addTime(int level, float time, string leaderboardId) {
        this.medalTimes.Add(level, new MedalTime(time, leaderboardId));
    }

    /// <summary>
    /// Scores a level result from 0 to 3 by comparing its time with that level's medal thresholds.
    /// </summary>
    public int Points(LevelTime time) {

        // Starts at 0, so a time that beats no threshold scores 0.
        int points = 0;

        // Levels below 1 score 0 without reading medalTimes.
        if(time.Level < 1) {
            return 0;
        }

        // The indexer throws KeyNotFoundException for a level with no entry, for example level 11
        // with the Lite tables.
        MedalTime levelTime = medalTimes[time.Level];
        
        // Comparisons are strict, and each passing test overwrites the one before, so the result
        // comes from the last of Bronze, Silver and Gold that the time beats. With thresholds of
        // 20, 15 and 10, a time of 12 gives 1, then 2, and stays 2 because 12 is not below 10.
        if (time.Time < levelTime.Bronze) {
            points = 1;
        }
        
        if (time.Time < levelTime.Silver) {
            points = 2;
        }
        
        if (time.Time < levelTime.Gold) {
            points = 3;
        }
        
        // A time of exactly 0 scores 0 even though it is below every positive threshold.
        if (time.Time == 0) {
            points = 0;
        }
        
        return points;
    }

    /// <summary>
    /// Returns the first level from 1 to 99 whose xpForLevel is greater than xp. For example, xp 0
    /// gives 1; xp 10 gives 2, because 10 is not below 10 but is below 30; xp 45 gives 3. Negative
    /// xp gives 1.
    /// </summary>
    public int levelForXp(int xp) {

        // Stops at the first match, so xpForLevel is called at most 99 times.
        for (int i = 1; i < 100; i++) {
            int xpFor = xpForLevel(i);
            if (xp < xpFor) {
                return i;
            }
        }

        // Reached only when xp is at least xpForLevel(99) = 49500, so the level is capped at 99.
        return 99;
    }

    public int xpForLevel(int level) {

        // level * (level + 1) is always even, so halving is exact and Round changes nothing. The
        // result is ten times the triangular number: level 1 gives 10, level 2 gives 30, level 4
        // gives 4*5/2*10 = 100.
        int xp = (int)Math.Round(level * (level + 1) * 0.5) * 10;

        return xp;
    }

    /// <summary>
    /// Experience for a level result: level times points when points were earned, otherwise half
    /// the level number.
    /// </summary>
    public int xpForLevelPoints(int level, int points) {

        int xp = 0;

        if (points == 0) {
            // level / 2 is integer division done before the cast, so level 7 gives 3 and Floor has
            // nothing left to round.
            xp = (int)Math.Floor((double)(level / 2));
        } else {
            // With points, level 5 and 2 points gives 10.
            xp = (int)Math.Floor((double)(level * points));
        }

        // Enforces a minimum of 1, so level 1 with 0 points (1 / 2 = 0) still awards 1.
        if (xp < 1) {
            xp = 1;
        }

        return xp;
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing, so callers must check the result.
    /// </summary>
    public Challenge GetChallenge(string id) {

        Challenge chal = null;

        // ContainsKey guards the indexer, which would throw on a missing key.
        if(Challenges.ContainsKey(id)) {
            chal = Challenges[id];
        }

        return chal;
    }

}
