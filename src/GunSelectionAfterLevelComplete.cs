/*
 * Drives the gun shop and mission select pages shown after a level ends, opening on the gun shop.
 * Each switch calls ReverseAll on the page being left and CallAllAnims on the page entered, and
 * hides the old parent at once. The new parent is revealed 0.8 seconds later through Invoke, and
 * CancelInvoke stops that reveal if the player switches back first. The static instance lets
 * GunsandLevelsUnlocker.SetGuns refresh this score label when no MainMenu is active.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GunSelectionAfterLevelComplete : MonoBehaviour
{

    public GunsandLevelsUnlocker _gunandLevels;
    public ButtonAnims _missionSelctPage;
    public ButtonAnims _gunshopPage;

    public static GunSelectionAfterLevelComplete _gunSelectAfterLEvelUp;

    public GameObject _missionPageParent;
    public GameObject _gunShopPageParent;


    public GUIText _scoreVal;

    int themeNumber;


    public GUITexture unlockAllGunsSidedownPopUp;
    public GUITexture unlockAllLevelsSidedownPopUp;

    public ButtonAnims unlockAllGUnsSidePopUp;
    public ButtonAnims unlockAllLevelsSidePopUp;

    /// <summary>
    /// Static, so the counts survive scene reloads and the side pop-ups keep their three-call cycle
    /// across visits.
    /// </summary>
    static int gunsPopUpCount = 0;
    static int levelsPopUpCount = 0;

    void OnEnable()
    {
        if (_gunSelectAfterLEvelUp == null)
            _gunSelectAfterLEvelUp = this;

        Time.timeScale = 1;

    }


    void OnDisable()
    {
        if (_gunSelectAfterLEvelUp != null)
            _gunSelectAfterLEvelUp = null;
    }

    // Use this for initialization
    void Start()
    {
        SoundManager._soundManager.OnMenu();
        StaticVariables.mGamePage = eGamePage.Title;

        _gunandLevels = Camera.main.GetComponent<GunsandLevelsUnlocker>();
        _gunShopPageParent.SetActive(false);
        _missionPageParent.SetActive(false);
        _scoreVal.text = StaticVariables._scoreVal.ToString();
  
        unlockAllGunsSidedownPopUp.enabled = true;
        unlockAllLevelsSidedownPopUp.enabled = false;

        // OnGunShopClick already calls GunsPopUp, so Start advances the count twice: from 0 it
        // goes 1 then 2, and on the next load the first call resets and animates, the second sets
        // 1.
        OnGunShopClick();
        GunsPopUp();
        if (gameConfigs.mee) { gameConfigs.mee.runActions(gameConfigs.MENU_page, 1); }

    }

    public void OnThemeSelection(int number)
    {
        StaticVariables.mGamePage = eGamePage.LevelSelection;

        // SetGunandLevelLocks below reads ThemeName, so it is set first. LevelClicked also hands
        // it to the loading screen as the scene name; number 2 gives "Theme2".
        StaticVariables.ThemeName = "Theme" + number;

        // Mission page parent is shown after 0.8 seconds, giving the page animation time to play
        // first.
        Invoke("After", 0.8f);

        _missionSelctPage.CallAllAnims();
       
       
        _gunandLevels.SetGunandLevelLocks();

      


    }

    

    void GunsPopUp()
    {
        // This is the exact string SetGuns writes when all ten guns are unlocked; any other
        // string, including an empty one, counts as something still locked.
        if (StaticVariables._unlockedGuns == "1_1_1_1_1_1_1_1_1_1")
        {
            unlockAllGunsSidedownPopUp.gameObject.SetActive(false);
            unlockAllGUnsSidePopUp.gameObject.SetActive(false);
        }
        else
        {
            // A count of 0 or 1 just advances; at 2 it resets to 0 and plays the pop-up, so it
            // plays on every third call while a gun is still locked.
            if (gunsPopUpCount < 2)
                gunsPopUpCount++;
            else
            {
                gunsPopUpCount = 0;
                unlockAllGUnsSidePopUp.CallAllAnims();
            }
        }
    }

    void LevelsPopUp()
    {
        if (StaticVariables._unlockedLevels1 == 15 && StaticVariables._unlockedLevels2 == 15 && StaticVariables._unlockedLevels3 == 15)
        {
            unlockAllLevelsSidedownPopUp.gameObject.SetActive(false);
            unlockAllLevelsSidePopUp.gameObject.SetActive(false);
        }
        else
        {
            // Same three-call cycle as GunsPopUp, using levelsPopUpCount; 15 is the full count for
            // each of the three themes.
            if (levelsPopUpCount < 2)
                levelsPopUpCount++;
            else
            {
                levelsPopUpCount = 0;
                unlockAllLevelsSidePopUp.CallAllAnims();
            }
        }
    }

    public void OnGunSelectionBack()
    {
        StaticVariables.mGamePage = eGamePage.Game_LevelSelect;
        // Stops a pending gun shop reveal from reopening the page being hidden here.
        CancelInvoke("After1");
        _gunShopPageParent.SetActive(false);
        _gunshopPage.ReverseAll();

        Invoke("After", 0.8f);

        _missionSelctPage.CallAllAnims();
      

        // The side-down textures swap: the levels one shows on the mission page, the guns one on
        // the gun shop.
        unlockAllGunsSidedownPopUp.enabled = false;
        unlockAllLevelsSidedownPopUp.enabled = true;

        LevelsPopUp();
    }


    public void LevelClicked(int number)
    {
        StaticVariables._levelNumber = number;
        StaticVariables.mGamePage = eGamePage.GamePlay;

        LoadingGame.levelname = StaticVariables.ThemeName;

        // LoadingGame in the Loading scene reads levelname and loads that scene once its bar
        // fills.
        Application.LoadLevel("Loading");
    }

   
    

    public void OnGunShopClick()
    {
        StaticVariables.mGamePage = eGamePage.Game_GunSelect;
        CancelInvoke("After");

        _gunshopPage.CallAllAnims();

        GunsPopUp();
        _missionPageParent.SetActive(false);
        _missionSelctPage.ReverseAll();

        unlockAllGunsSidedownPopUp.enabled = true;
        unlockAllLevelsSidedownPopUp.enabled = false;

        Invoke("After1", 0.8f);
    }

    void After1()
    {
        if (!_gunShopPageParent.activeInHierarchy)
            _gunShopPageParent.SetActive(true);


    }

    /// <summary>
    /// Shows the mission page; a second call, such as a theme picked while it is shown, keeps it shown.
    /// </summary>
    void After()
    {
        if (!_missionPageParent.activeInHierarchy)
            _missionPageParent.SetActive(true);
    }
}
