/*
 * Persistent singleton kept across scene loads that holds settings and progress and routes scene
 * changes. Awake reads volumes, the preview flag and hint flags from PlayerPrefs, builds the story
 * map, sets the language and fetches the player; OnApplicationQuit writes those values back.
 * Update re-syncs the player and the music volume every frame. Progress queries (best times,
 * medals, next level, locks) read the LevelTimes list copied in SetPlayer. Most scene loads go
 * through WaitAndLoadLevel after loadDelay, while LoadDungeon loads at once and shows a story
 * scene once before certain levels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void OnButtonPressed();

public class GameController : MonoBehaviour {
	private static GameController instance;
	/// <summary>
	/// The instance is found lazily and cached until OnDisable clears it, after which the next call
	/// searches the scene again.
	/// </summary>
	public static GameController GetInstance(){
		if(!instance) {
	        instance = FindObjectOfType(typeof (GameController)) as GameController;
	        if (instance == null)
				Debug.LogError("There needs to be one active GameController script on a GameObject in your scene.");
	    }
	 
	    return instance;
	}
	
	public float rateRequestTime;
	public float liteRequestTime;
	public int userHasRated; //0=Not requested; 1=Request denied; 2=Wants to rate/rated
	
	/// <summary>
	/// Keyed by level number; because SortedList orders by key, its last entry is the highest level
	/// recorded.
	/// </summary>
	private SortedList levelTimes;
	/// <summary>
	/// Indexed directly by hint id from 1 to maxHints, so slot 0 stays unused; a value of 1 means
	/// the hint is switched off.
	/// </summary>
	private int[] hintsActivated;
	/// <summary>
	/// Maps a level number to the story scene shown before it, e.g. level 21 loads "Story3".
	/// </summary>
	private Dictionary<int, int> storyDungeons;
	
	public bool previewDots;
	public int loadLevel;
	
	[HideInInspector]
	public float musicVolume;
	[HideInInspector]
	public float soundVolume;
	private bool mute;
	
	public PlayerManager playerManager;
	public DialogController dialog;
	public GuiController gui;
	public Player player;
	
	private LevelController levelController;
	
	public bool clickable = true;
	private float loadDelay = 0.3f;
	
	// Audio
	public SoundCat category;
	public int trackIndex;
	
	void OnDisable(){
	    instance = null;
	}
	
	void Awake () {
		// Keeping this object alive across scenes preserves settings and progress;
		// OnLevelWasLoaded refreshes the LevelController reference for each new scene.
		DontDestroyOnLoad(gameObject);
		
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 1.0f);
		soundVolume = PlayerPrefs.GetFloat("soundVolume", 1.0f);
		
		// PlayerPrefs has no bool type, so the flag is stored as 0 or 1 and defaults to on.
		previewDots = System.Convert.ToBoolean( PlayerPrefs.GetInt("previewDots", 1) );
		
		this.hintsActivated = new int[Settings.maxHints+1];
		for(int i = 1; i <= Settings.maxHints; i++){
			hintsActivated[i] = PlayerPrefs.GetInt("Hint"+i, 0);
		}
		
		storyDungeons = new Dictionary<int, int>();
		storyDungeons.Add(1, 1);
		storyDungeons.Add(11, 2);
		storyDungeons.Add(21, 3);
		storyDungeons.Add(31, 4);
		storyDungeons.Add(41, 5);
		
		// An empty saved language is passed through here; CheckLanguage opens the language
		// selector for that case.
		Loca.SetLanguage(GetLanguage());
		
		playerManager.Init(this);
		// playerManager must be initialised before SetPlayer reads its Player.
		SetPlayer();
		
		category = SoundCat.Ambient;
	}
	
	void OnApplicationQuit(){
		PlayerPrefs.SetFloat("musicVolume", this.musicVolume);
		PlayerPrefs.SetFloat("soundVolume", this.soundVolume);
		
		PlayerPrefs.SetInt("previewDots", System.Convert.ToInt32(previewDots) );
		for(int i = 1; i <= Settings.maxHints; i++){
			PlayerPrefs.SetInt("Hint"+i, hintsActivated[i]);
		}
		PlayerPrefs.SetString("language", Loca.LangCode);
	}
	
	public void CheckLanguage(){
		if(GetLanguage() == string.Empty) gui.EnableGui("LangSelectorGUI");
	}
	private string GetLanguage(){
		return PlayerPrefs.GetString("language", "");
	}
	public void SetLanguage(string lang){
		Loca.SetLanguage(lang);
		PlayerPrefs.SetString("language", lang);
	}
	public void SetLanguage(int langIndex){
		SetLanguage( Loca.GetLangCode(langIndex) );
	}
	
	// Checking changes (music-)volume, ...
	void Update () {
		SetPlayer();
		
		if(musicVolume != audio.volume) {
			audio.volume = musicVolume;
		}
		
		//Quit on Escape-Key
		if( Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) ){
			Application.Quit();
		}
	}
	
	public void OnLevelWasLoaded(int level) {
		levelController = LevelController.GetInstance();
		// Menu music keeps running in StartMenu and Selector1 and is paused rather than stopped
		// elsewhere, so it resumes where it left off.
		if(Application.loadedLevelName == "StartMenu"){
			MenuMusicPlay();
		}else if(Application.loadedLevelName == "Selector1"){
			MenuMusicPlay();
		}else{
			MenuMusicPause();
		}
	}
	
	private void MenuMusicPlay(){
		// With the Custom sound category the menu music is left untouched.
		if(category == SoundCat.Custom) return;
		
		if(!audio.isPlaying) {
			audio.Play();
		}
	}
	private void MenuMusicPause(){
		if(category == SoundCat.Custom) return;
		
		if(audio.isPlaying) {
			audio.Pause();
		}
	}
	
	/// <summary>
	/// The screen follows the device only in the Hd version and outside a running level; face-up,
	/// face-down and unknown orientations leave it unchanged.
	/// </summary>
	private void UpdateOrientation(){
		if(Settings.Version != Version.Hd) return;
		if(levelController != null && levelController.levelStarted) return;
		
		switch(Input.deviceOrientation){
			case DeviceOrientation.Portrait:
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			case DeviceOrientation.PortraitUpsideDown:
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				break;
			case DeviceOrientation.LandscapeLeft:
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case DeviceOrientation.LandscapeRight:
				Screen.orientation = ScreenOrientation.LandscapeRight;
				break;
		}
	}
	
	public void SetPlayer(){		
		player = playerManager.Player;
		
		// Calculate xp process
		float process = player.Xp - player.LevelUpPast;
		float levelSpan = player.LevelUpNext - player.LevelUpPast;
		// Fraction of the current level span reached, e.g. Xp 150 with a span from 100 to 300
		// gives 50 / 200 = 0.25.
		player.XpProgress = process / levelSpan;
		
		levelTimes = 	playerManager.Player.LevelTimes;
	}
	
	//returns: List<LevelPack>
	public List<LevelPack> GetLevelPacks(){
		return playerManager.GetLevelPacks();
	}
	
	// returns LevelPack where Start==level
	public LevelPack LevelPack(int level){
		// Levels below 10 never match a pack, so LevelLocked never reports them locked.
		if(level < 10){ return null; }
		
		foreach(LevelPack levelPack in playerManager.GetLevelPacks()){
			if(levelPack.StartLevel == level){
				return levelPack;
			}
		}
		return null;
	}
	
	/* Calculate the next level.
	 * 
	 * If all Levels have been played, the last level will be played.
	 * 	=> Last played level is the next level
	 * If all played level have minTime, the next level is next level...
	 * otherwise it is the last level played
	 */
	public int LastLevelNumber(){
		// Return the first level, if no levels played yet
		if(levelTimes.Count == 0){
			return 1;
		}
		
		LevelTime lastLevelTime = levelTimes.GetByIndex(levelTimes.Count-1) as LevelTime;
		// E.g. if the highest recorded level is 7, the candidate is 8. It is returned only if it
		// is within maxLevel, its pack is unlocked and level 7 has a bronze time; otherwise 7 is
		// returned.
		int lastLevelNumber = lastLevelTime.Level+1; // The next level...
		
		if(lastLevelNumber <= 1){ return 1; }
		
		if(lastLevelNumber > Settings.maxLevel || LevelLocked(lastLevelNumber) || !HasMinTime(lastLevelNumber-1) ){
			return lastLevelNumber-1; // If Level has no minTime, return current level (last played level)
		}else{
			return lastLevelNumber;
		}
	}
	
	//Reset User-State like hints and shown stories
	public void ResetState(){
		// Only the in-memory hint flags are cleared here and reach PlayerPrefs on quit, while the
		// story flags are written at once.
		for(int i = 1; i <= hintsActivated.Length-1; i++){
			hintsActivated[i] = 0;
		}
		foreach(int dungeonLevel in storyDungeons.Keys){
			PlayerPrefs.SetInt("ShowedStory"+dungeonLevel, 0);
		}
	}
	
	public float GetBestTime(int level){
		if(level == 0){ return 0.0f; }
		
		// The non-generic SortedList indexer yields null for a missing key, so unplayed levels
		// give 0.
		LevelTime levelTime = levelTimes[level] as LevelTime;
		if(levelTime == null){ return 0.0f; }
		
		return levelTime.Time;
	}
	
	// Checks if the user has reached level with bronze time or better
	public bool HasMinTime(int level){
		float time = GetBestTime(level);
		MedalTime medalTime = Settings.GetMedalTimes(level);
		
		// A best time of 0 means unplayed; a time exactly equal to bronze still counts as reached.
		if(time==0.0f || time > medalTime.Bronze){
			return false;
		}else{
			return true;
		}
	}
	
	public bool IsLastLevel(int level){
		if(level == Settings.maxLevel){
			return true;
		}else{
			return false;
		}
	}
	
	// Checks if the user has collected max points
	public bool HasMaxPoints(){
		int maxLevelPoints = 3 * Settings.maxLevel;
		int levelPoints = playerManager.Player.LevelPointsSum;
		if(levelPoints >= maxLevelPoints){
			return true;
		}
		return false;
	}
	//for the selector
	public int LevelPointsSum(){return LevelPointsSum(this.levelTimes);}
	//for the selector
	public int LevelPointsSum(SortedList times){
		if(times == null){ return 0; }
		
		int sum = 0;
		LevelTime value;
		foreach(DictionaryEntry entry in times) {
			value = entry.Value as LevelTime;
			sum += value.Points;
		}
		return sum;
	}
	
	public bool LevelLocked(int level){
		LevelPack levelPack = LevelPack(level);
		if(levelPack != null && levelPack.Locked){
			return true;
		}else{
			return false;
		}
	}
	
	/*
	 * Get medals for userTime on level
	 * Time lower than bronze: 1
	 * Time lower than silver: 2
	 * Time lower than gold:  3
	 * otherwise: 0
	 */
	public int GetLevelPoints(int level){
		return GetLevelPoints(level, GetBestTime(level));
	}
	public int GetLevelPoints(int level, float time){
		MedalTime times = Settings.GetMedalTimes(level);
		int points = 0;
		// Checks run from loosest to strictest, so the last passing one wins; e.g. a time under
		// silver but not under gold gives 2. A time of 0 is then forced to 0 points.
		if(time < times.Bronze){ points = 1; }
		if(time < times.Silver){ points = 2; }
		if(time < times.Gold){  points = 3; }
		if(time == 0){ points = 0; }
		
		return points;
	}
	
	// Loads the next level, or the final story after the last level
	public void LoadNextLevel(int loadedLevel){
		// A negative level returns to the start menu, and levels at or past maxLevel lead to the
		// final story scene.
		if(loadedLevel < 0){
			StartCoroutine( WaitAndLoadLevel("StartMenu") );
			return;
		}else if(loadedLevel >= Settings.maxLevel){
			StartCoroutine( WaitAndLoadLevel("Story6") );
		}else{
			LoadDungeon(loadedLevel+1);
		}
	}
	
	// Loads level given as int, default=lastLevel
	public void StartLevel(int level){
		loadLevel = level;
		// If Selector1 is already loaded, only the stored loadLevel changes and no scene is
		// reloaded.
		if(Application.loadedLevelName != "Selector1"){
			StartCoroutine( WaitAndLoadLevel("Selector1") );
		}
	}
	
	// Continues with the last level
	public void ContinueLevel(){
		loadLevel = LastLevelNumber();
		StartCoroutine( WaitAndLoadLevel("Selector1") );
	}
	
	public void RetryLevel(int level){
		StartCoroutine( WaitAndLoadLevel("Level"+level) );
	}
	
	public void LoadSelector(){
		StartCoroutine( WaitAndLoadLevel("Selector1") );
	}
	
	public void LoadStartMenu(){
		StartCoroutine( WaitAndLoadLevel("StartMenu") );
	}
	
	public void LoadCredits(){
		StartCoroutine( WaitAndLoadLevel("Credits") );
	}
	
	public void LoadOptions(){
		StartCoroutine( WaitAndLoadLevel("Options") );
	}
	
	public void LoadNews(){
		StartCoroutine( WaitAndLoadLevel("News") );
	}
	
	public void LoadHelp(){
		StartCoroutine( WaitAndLoadLevel("Help") );
	}
	
	public bool DontShowHint(int hintId){
		if(Application.loadedLevelName == "Help") return false; // Hints always shown on Help
		// True means the hint was switched off through DisableHint or by a saved flag.
		return System.Convert.ToBoolean( hintsActivated[hintId] );
	}
	
	public void DisableHint(int hintId){
		this.hintsActivated[hintId] = 1;
	}
	
	/////////////////////////// Audio ////////////////////////////////////
	public AudioClip GetSound(string name){
		if(category == SoundCat.Ambient){
			// Ambient names are "Loop" plus a level number, e.g. "Loop3" picks ambientTracks[2];
			// other categories ignore the name and use trackIndex.
			int levelNumber = System.Convert.ToInt32(name.Replace("Loop", string.Empty));
			return gui.ambientTracks[(levelNumber-1)];
		}else{
			return gui.rythmTracks[trackIndex];
		}
	}
	
	/////////////////////////// Playing Levels ////////////////////////////////////
	
	public IEnumerator WaitAndLoadLevel(string name){
		// The scene switch waits loadDelay seconds (0.3 by default) before loading.
		yield return new WaitForSeconds(loadDelay);
		Application.LoadLevel(name);
	}
	
	public void LoadDungeon(int level){
		// Each story is shown once: the flag is saved before loading, so the next call for that
		// level loads the level scene itself.
		int shownStory = PlayerPrefs.GetInt("ShowedStory"+level, 0);
		if(storyDungeons.ContainsKey(level) && shownStory == 0){
			PlayerPrefs.SetInt("ShowedStory"+level, 1);
			Application.LoadLevel("Story"+storyDungeons[level]);
		}else{
			Application.LoadLevel("Level"+level);
		}
	}
	
	public bool GetMute(){
		return mute;
	}
	public void SetMute(bool on){
		mute = on;
	}
	
	public float GetSoundVolume(){
		if(mute){ return 0f; }
		return soundVolume;
	}
	public void SetSoundVolume(float volume){
		soundVolume = volume;
	}
	public float GetMusicVolume(){
		if(mute){ return 0f; }
		// Music is reported at half the stored volume, while Update applies the unscaled value to
		// the menu AudioSource.
		return musicVolume*0.5f;
	}
	public MedalTime MedalTimes(int level){
		return playerManager.Config.MedalTimes[level];
	}
	public void ToggleGui(bool on){
		// Dialog and GUI are switched on or off together.
		dialog.gameObject.active = on;
		gui.gameObject.active = on;
	}
	
	public string DungeonName(int levelNumber){
		LevelPack levelPack = playerManager.GetCurrentLevelPack(levelNumber);
		return levelPack.Name+" - "+Loca.Text("dungeon")+" "+levelNumber;
	}
	
	public void RequestLite(){
		// Yes opens the store page in the browser; No resets liteRequestTime to 0.
		dialog.Ask(Loca.Text("buyFullRequestHeader"), Loca.Text("buyFullRequestText"),
			delegate(){ //YES, I want to get the full version
				if(Settings.Version == Version.Hd){
					Application.OpenURL("https://play.google.com/store/apps/developer?id=garnetor");
				}else{
					Application.OpenURL("https://play.google.com/store/apps/developer?id=garnetor");
				}
				return;
			},
			delegate(){ //NO
				liteRequestTime = 0.0f;
				return;
			}
		);
	}
}
