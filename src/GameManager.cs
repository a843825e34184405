using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// for each level we will need to create a new scene 
/// and then this script will maange the scene object
/// </summary>
/// 
public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// its used to call function of this script
	/// </summary>
	public static GameManager _manager;
	
	/// <summary>
	/// if its true then device orinetation will be portrait
	/// </summary>
	public  bool forMobile;
	
	/// <summary>
	/// if its true then you can slaipaccording to accelometer
	/// </summary>
	public  bool acclometer;
	
	/// <summary>
	/// this is an gameObject that we instantiate when character get shot
	/// </summary>
	public GameObject _bloodEffect; 
	
	/// <summary>
	/// this gameObject become active when game is paused
	/// </summary>
	public GameObject _pauseScreen; 
	
	/// <summary>
	/// there is two type of scope , this is primary one
	/// </summary>
	public GUITexture _scope; 
	
	/// <summary>
	/// it used to decide zoom of camera
	/// </summary>
	public  GUITexture _zoomBtn; 
	
	/// <summary>
	/// this button pauses the game
	/// </summary>
	public GUITexture _pause; 
	
	/// <summary>
	/// this button used to fire bullet
	/// </summary>
	public GUITexture _shootBtn; 
	
	/// <summary>
	/// store background of hint 
	/// </summary>
	public GUITexture _hintTexture; 
	
	/// <summary>
	/// store help board texture
	/// </summary>
	public GUITexture _helpBoad;
	
	/// <summary>
	/// store help OK button
	/// </summary>
	public GUITexture _helpOk ; 
	
	/// <summary>
	/// store background of help board
	/// </summary>
	public GUITexture _bg ; 
	
	/// <summary>
	/// store normal scope texture
	/// </summary>
	public Texture _primaryScope ; 
	
	/// <summary>
	/// store distance and windspeed available scope
	/// </summary>
	public Texture _secondaryScope ; 
	
	/// <summary>
	/// contain alive and dead characters
	/// </summary>
	public List<CharacterController> _characters; 
	
	/// <summary>
	/// plays level win animation
	/// </summary>
	public ButtonAnims _levelWin;
	
	/// <summary>
	/// plays level fail animation
	/// </summary>
	public ButtonAnims _levelFail; 
	
	/// <summary>
	/// plays rate popUp animation
	/// </summary>
	public ButtonAnims _ratePopUp; 
	
	/// <summary>
	/// total target on level
	/// </summary>
	public int targetCountOnLevel; 	

	/// <summary>
	/// to fnid is player won or lost or playnig
	/// </summary>
	public  GameStatus _status; 	
	
	/// <summary>
	/// provide mission infromation to player when start level
	/// </summary>
	public GameObject _missionInfo; 	
	
	/// <summary>
	/// display level description
	/// </summary>
	public  GUIText _description; 
	
	/// <summary>
	/// see target killing hint
	/// </summary>
	public GUIText _hint;
	
	/// <summary>
	/// display wind speed and direction
	/// </summary>
	public GUIText _wind; 
	
	/// <summary>
	/// display shooting distance 
	/// </summary>
	public GUIText _dis; 
	
	/// <summary>
	/// display mission reward poits
	/// </summary>
	public GUIText _missionReward; 
	
	/// <summary>
	/// display why level is fail
	/// </summary>
	public GUIText _levelFailText; 
	
	/// <summary>
	/// display level number
	/// </summary>
	public GUIText _LevelNo; 
	
	/// <summary>
	/// decide player won or lost on ducks level
	/// </summary>
	public bool  gotWithOneBullet ;
	
	/// <summary>
	/// store reload time of each gun
	/// </summary>
	public float[] _gunReloadTimes; 
	
	/// <summary>
	/// store failed description 
	/// </summary>
	private string textTobeDisplayed; 
	
	/// <summary>
	/// check if rate popup already shown 
	/// </summary>
	public static bool cannotShowRatePopUp;
	
	
/// <summary>
	/// This screen comes after complete level
	/// </summary>
	public GameObject Lcobj;
	
	/// <summary>
	/// This screen comes after fail a level
	/// </summary>
	public GameObject LFObj;
	

	/// <summary>
	/// Only the first enabled instance becomes _manager. A later one leaves the existing reference
	/// in place.
	/// </summary>
	void OnEnable()
	{
		//create instance of this script
		if (_manager == null) 
		{
			_manager = this;	
		}
	}
	
	/// <summary>
	/// This clears the static reference so other scripts see null instead of a manager from an
	/// unloaded scene.
	/// </summary>
	void OnDisable()
	{
		//remove instance of this script
		_manager = null;
			
		//********// always put this two line if you dont then this script create crash in other script
		_characters = null ;
	}
	
	// Use this for initialization
	void Start () {
		
		// close LC and LF screens
		Lcobj.SetActive(false);
		LFObj.SetActive(false);
		
		//play area sound
		SoundManager._soundManager.OnPlayArea();
		
		// SetPlayArea(true) below mainly closes the pause screen. TotalPlayArea hides the controls
		// again a few steps later, so the level starts with them off until TotalPlayAreaOn runs.
		gotWithOneBullet=false;
		
		//make controls visible and show level info
		SetPlayArea(true);
		
		//store mobile device value
		forMobile = StaticVariables.forMobile;
		
		//sotre tilting value
		acclometer = StaticVariables.tilting;
		
		//set play status
		_status = GameStatus.playing;
		
		//make missionReward text empty
		_missionReward.text = string.Empty ; 
		
		//hide play area controls
		TotalPlayArea();
		
		// make fail description and alert text empty
		_levelFailText.text = string.Empty ; 
		textTobeDisplayed = string.Empty ; 

		//make help description and ok button invisible
		_helpBoad.enabled = false;
		_helpOk.enabled = false;
		
		//if level has distance info and help description not shown before then popup is visible
		if(StaticVariables._dis!=null&&StaticVariables._dis!=string.Empty&&!StaticVariables.helpPopupShown)
		{
			// Mission info stays hidden while the help board is up, and PopUpOFF restores it. Once
			// helpPopupShown is true, this popup is not shown again.
			_bg.enabled = true;
			_missionInfo.SetActive(false);	
			
			_helpBoad.enabled = true;
			_helpOk.enabled = true;
		}

		//show break interstitial ad if it is provivded to us
		if(gameConfigs.mee) 
		{
			// The ad action runs only when gameConfigs.mee exists, and the check is repeated at
			// each call site.
			gameConfigs.mee.runActions(gameConfigs.INGAME_page, 1);
		}
	}
	
	/// <summary>
	/// set help popup  and shown status
	/// </summary>
	public void PopUpOFF()
	{
		_bg.enabled = false;
		StaticVariables.helpPopupShown = true;
		_missionInfo.SetActive(true);
		
		_helpBoad.enabled = false;
		_helpOk.enabled = false;
	}

	/// <summary>
	/// make all play area visible or invisible
	/// </summary>
	/// <param name="on"></param>
	public void SetPlayArea(bool on) 
	{
		//make all plane area invisible or visible depends on bool
		_scope.enabled=on;
		// The pause screen is always the opposite of the controls: on hides it, off shows it.
		_pause.enabled=on;
		_zoomBtn.enabled=on;
		_shootBtn.enabled=on;
		
		//if visible
		if(on) 
		{
			//make pause screen invisible and show level info on play area
			_pauseScreen.SetActive(false);
			// A null wind or distance leaves the old text, while an empty string clears it.
			if(StaticVariables._wind!=null)
			_wind.text = StaticVariables._wind; 
			if(StaticVariables._dis!=null)
			_dis.text = StaticVariables._dis; 
		}
		else
		{		
			//make play area info invisible and show pause screen
			_wind.text = string.Empty;
			_dis.text = string.Empty; 
			_pauseScreen.SetActive(true);	
		}
	}
	
	
	/// <summary>
	/// pause the game if its running and otherwise resume game 
	/// </summary>
	public void OnPuasePressed() {
		
		// Any timeScale other than exactly 1 counts as paused, so this toggles between 1 and 0.
		if(Time.timeScale==1) {
			
			//pause game
			Time.timeScale = 0; 
			
			//pause area button not visible 
			SetPlayArea(false);
					
		} else {
			
			//play game
			Time.timeScale = 1 ; 
			//pause area button visible 
			SetPlayArea(true);
		}
	}
	
	
	/// <summary>
	/// when player proccess some troup on game and he think that now we can win but level not complete and we are out of money then in that case he can replay level
	/// </summary>
	public void Retry() {
			
		//set current level on load level
		LoadingGame.levelname = Application.loadedLevelName;
		//free loading screen
		Application.LoadLevel("Loading") ; 
	}
	
	/// <summary>
	/// this function will get called from each character when one of them killed
	/// </summary>
	/// <param name="_obj">
	/// A <see cref="GameObject"/>
	/// </param>
	public void DeleteCharacter(GameObject _obj) {
		
		//if we killed target
		if(_obj.name.Equals("Target")) {
			
			//decrese target count on level
			targetCountOnLevel-- ; 
			// At zero or below the level ends, so a targetCountOnLevel of 0 completes on the first
			// Target killed.
			if(targetCountOnLevel<=0) { 
			
				//reset camera zoom on level
				CameraController._targetFieldOfView = 8f ; 
				CameraController.speed = 4f ; 
				
				// An earlier wrong kill keeps the fail status, and no win is scheduled.
				if(_status!=GameStatus.fail) {
					
					//level is completed and invoke level win function after time interval
					_status = GameStatus.completed ; 
					Invoke("LevelWin",3f) ; 
				}
			}
		} else {
			
			//set proper popup message if you kill someone else
			//if player killed some other person then level is fail
			_status = GameStatus.fail ; 
			// LevelFail runs 2s later, after the message below is set. It only fills in its
			// default text when this is empty.
			Invoke("LevelFail",2f) ; 
			textTobeDisplayed = "YOU KILLED A WRONG GUY" ; 
		}
		
		//remove character for character list
		_characters.Remove(_obj.GetComponent<CharacterController>()) ; 
	}
	
	/// <summary>
	/// when player complete level then this function happen
	/// </summary>
	void LevelWin() {
		
		//set default values
		StaticVariables._wind = string.Empty;
		// Cleared so the next level starts without this level's wind and distance. With both
		// empty, TotalPlayAreaOn picks the primary scope.
		StaticVariables._dis = string.Empty;
		
		//this close N mission button
		if(StaticVariables._levelNumber==15)	
		GameObject.Find("N MISSION").GetComponent<GUITexture>().enabled = false;
		
		//show level complete screen and close level fail screen, unless a wrong kill during the
		//3s wait failed the level
		if(_status!=GameStatus.fail) {
			Lcobj.SetActive(true);
			LFObj.SetActive(false);
		}
			
		//if level complete then go to inside if
		if(_status!= GameStatus.fail) {
			
			//set game status value
			_status = GameStatus.completed ; 
			
			//if level is greater then the unloced level then increment unlocked key of playerPref
			if(StaticVariables.ThemeName=="Theme1")
			if(StaticVariables._unlockedLevels1<=StaticVariables._levelNumber) {
				// ThemeName must match exactly, or nothing unlocks. The count only rises:
				// finishing level 4 with 4 unlocked saves 5, and replaying level 2 afterwards
				// leaves 5.
				PlayerPrefs.SetInt("UnlockedLevels1",StaticVariables._levelNumber+1) ; 
				StaticVariables._unlockedLevels1 = StaticVariables._levelNumber+1 ; 
			}
			
			if(StaticVariables.ThemeName=="Theme2") 
			if(StaticVariables._unlockedLevels2<=StaticVariables._levelNumber) {
				PlayerPrefs.SetInt("UnlockedLevels2",StaticVariables._levelNumber+1) ; 
				StaticVariables._unlockedLevels2 = StaticVariables._levelNumber+1 ; 
			}
		
			if(StaticVariables.ThemeName=="Theme3") 
			if(StaticVariables._unlockedLevels3<=StaticVariables._levelNumber) {
				PlayerPrefs.SetInt("UnlockedLevels3",StaticVariables._levelNumber+1) ; 
				StaticVariables._unlockedLevels3 = StaticVariables._levelNumber+1 ; 
			}
			
		} else {
			//if level is fail then return
			return ; 
		}
		
		//store score value in player Prefs
		StaticVariables._scoreVal +=3000 ; 
		// 3000 is added on every win, replays included. SetScore counts up to the same 3000.
		PlayerPrefs.SetInt("ScoreVal",StaticVariables._scoreVal) ; 
		
		//make some gui element story on play area
		TotalPlayArea();
		
		//move it to slowly
		StartCoroutine("SetScore") ; 
		
		//play level win animation
		_levelWin.CallAllAnims() ; 
			
		//play level win sound
		SoundManager._soundManager.OnLevelWin();

		//after 1.5s run level complete actions from levelCompAdd function
		Invoke("levelCompAdd",1.5f );
	}


	private void levelCompAdd()
	{
		if(gameConfigs.mee) 
		{
			gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, 1);
		}
	}
	
	
	private void levelFailAdd()
	{
		if(gameConfigs.mee) 
		{
			gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, 1);
		}
	}

	public void LevelFail() {
		
		//show level fail screen
		LFObj.SetActive(true);
		
			
		// Without a wrong kill, the fail came from elsewhere, so a generic reason is shown.
		if(textTobeDisplayed == string.Empty) 
		textTobeDisplayed = "YOU MISSED YOUR OPPORTUNITY" ; 	
			
		//make wind and distance info empty
		StaticVariables._wind = string.Empty;
		// These are cleared even when the early return below is taken.
		StaticVariables._dis = string.Empty;
		
		//set fail status
		if(_status!=GameStatus.completed) 
			_status = GameStatus.fail ; 
		else
			return ; 
		
		//set gui elemnt
		TotalPlayArea();
			
		//set level fail animation
		_levelFail.gameObject.SetActive(true); 
		// The object is activated first, so its animations can play.
		_levelFail.CallAllAnims() ; 
		
		//play level fail sound
		SoundManager._soundManager.OnLevelFail() ; 
		
		//set string in levelFail description
		_levelFailText.text = textTobeDisplayed ; 
				
		//make timescale zero after 2 seconds
		Invoke("AfterTimeScale",2f) ; 
		

		//after 1s run level fail actions from levelFailAdd function
		Invoke("levelFailAdd",1 );
  
	}
	
	/// <summary>
	/// The 2s delay lets the fail animation and sound run before time-scaled updates stop. Invoke
	/// uses scaled time, so levelFailAdd at 1s runs before this.
	/// </summary>
	void AfterTimeScale() {
				
			//make timeScale zero
			Time.timeScale = 0;
	}
	
	void TotalPlayArea() {
		
		//hide play area
		_zoomBtn.enabled=false;
		_shootBtn.enabled=false;
		_scope.enabled=false;
		_pause.enabled=false;
		
		//make wind and distance info empty
		_wind.text = string.Empty;
		_dis.text = string.Empty;
	}
	
	public void TotalPlayAreaOn() {
		
		//make play area visible
		_zoomBtn.enabled=true;
		_shootBtn.enabled=true;
		_scope.enabled=true;
		_pause.enabled=true;
		
		//make disance and windspeed info visible if its there
		if(StaticVariables._wind==string.Empty&&StaticVariables._dis==string.Empty) {
			// If either value is null and not both empty, neither branch runs and the scope
			// texture stays as it was.
			_scope.texture = _primaryScope;
		}else
		if(StaticVariables._wind!=null && StaticVariables._dis!=null) {
			Debug.Log("wind" + StaticVariables._wind);
			_wind.text = StaticVariables._wind; 
			_dis.text = StaticVariables._dis; 
			_scope.texture = _secondaryScope;
		}
	}
	
	// Update is called once per frame
	void Update () { 
	}
	
	public void NextLevel() {
		
		//increment levelNumber in stattic file
		if(StaticVariables._levelNumber<15) {
			// 15 is the last level. Level 15 also hides the N MISSION button in LevelWin.
			StaticVariables._levelNumber++ ; 
		}
		
		//load in to open it page
		LoadingGame.levelname = "GunSelectAfterLevelComplete" ; 
		// The target scene is passed through LoadingGame.levelname, and the Loading scene opens
		// it.
		Application.LoadLevel("Loading") ; 
	}
	
	
	IEnumerator SetScore() {
		yield return new WaitForSeconds(0.5f);
		// There are 101 steps from 0 to 3000 in steps of 30. Each 0.01s wait lasts at least one
		// frame, so the count takes at least 101 frames.
		for(int i=0 ; i<101 ; i++ ) {
		_missionReward.text = "Reward :"+(i*30).ToString(); 	
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	
	
	/// <summary>
	/// completed and fail exclude each other: DeleteCharacter, LevelWin and LevelFail check the
	/// other one before switching.
	/// </summary>
	public enum GameStatus {
		paused,
		playing,
		completed,
		fail
	}
}
