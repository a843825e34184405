using UnityEngine;

/// <summary>
/// its used for store data through scenes and in PlayerPrefs file.
/// </summary>
public static class StaticVariables{
	
	//store _levelnumber
	public static int _levelNumber;
	
	//it decide camera near clip on level
	public  static int _camNumber; 
	
	//check if we define play on mobile or not
	public  static bool forMobile;
	
	// on ducks level player can get it only with one bullet
	public  static bool killWithOneBullet;
	
	// we can not decide selected gun number from xml file so i store it in playetprefs
	public  static int _selectedGunNumber;
	
	// store value that which guns are unlocked in string format
	public  static string _unlockedGuns;
	
	//store whether rate popup was already shown
	public static string ratePopUpAlreadyShown;

	// this is unlocked level on 3 theme
	public  static int _unlockedLevels3;

	//store game score value
	public  static int _scoreVal;

	// this is unlocked level on 1 theme
	public  static int _unlockedLevels1;

	// this is unlocked level on 2 theme
	public  static int _unlockedLevels2;

	//check if sound of tunr off or not
	public  static bool soundOff; 

	/// <summary>
	/// Like the other fields here, this lasts only for the session unless something writes it to
	/// PlayerPrefs.
	/// </summary>
	public  static bool dayMode; 

	//player  can play with acclometer or not
	public  static bool tilting; 
	
	//help popup for 1st level
	public  static bool helpPopupShown;

	//store theme name for cross checking
	public  static string ThemeName;
	
	//fail cause on level, used in xml file
	public  static string levelFailDetails;

	//distance on level
	public  static string _dis;

	//wind direction and speed on level
	public  static string _wind;
	
	
    /// <summary>
    /// Static, so it keeps its value across scene loads until the app restarts. Each session begins
    /// on the splash ad page.
    /// </summary>
    public static eGamePage mGamePage = eGamePage.SPLASH_AD_Page;
}
