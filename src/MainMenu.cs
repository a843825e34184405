/*
 * Runs the main menu's page flow: title, theme carousel, mission select, gun shop, store and
 * settings. Every transition sets StaticVariables.mGamePage, calls ReverseAll on the page being
 * left and CallAllAnims on the page entered. The mission and gun shop parents are hidden at once
 * and revealed 0.8 seconds later by After or After1. The attached GunsandLevelsUnlocker supplies
 * lock state and the side offer panels, and the static _menu lets it refresh the score label here.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{

    public GunsandLevelsUnlocker _gunandLevels;

    public ButtonAnims _missionSelctPage;
    public ButtonAnims _setingsPage;
    public ButtonAnims _gunshopPage;
    public ButtonAnims _themeSelectionPage;
    public ButtonAnims _mainTitlePage;
    public ButtonAnims _storePage;

    public static MainMenu _menu;

    public GameObject _missionPageParent;
    public GameObject _gunShopPageParent;
    public Texture[] _themeImages;
    public Texture[] _tiltTexture;
    public Texture[] _themenames;

    public GUITexture _targetForThemeImage;
    public GUITexture _themeNext;
    public GUITexture _themePre;
    public GUITexture _tilt;

    public GUITexture _targetForThemeName;

    public GUIText _scoreVal;

    int themeNumber;

    /// <summary>
    /// Static, so tilting is forced on only at the first menu enable in a run; later visits keep
    /// the player's choice.
    /// </summary>
    static bool firstTime;
    void OnEnable()
    {
        if (_menu == null)
            _menu = this;

        Time.timeScale = 1;

        if (!firstTime)
        {
            firstTime = true;
            StaticVariables.tilting = true;
        }
    }

    void OnDisable()
    {
        if (_menu != null)
            _menu = null;
    }

    // Use this for initialization
    void Start()
    {
        SoundManager._soundManager.OnMenu();

        StaticVariables.mGamePage = eGamePage.Title;

        // Expects GunsandLevelsUnlocker on this same object.
        _gunandLevels = this.GetComponent<GunsandLevelsUnlocker>();
        _mainTitlePage.CallAllAnims();
        _gunShopPageParent.SetActive(false);
        _missionPageParent.SetActive(false);
        // themeNumber starts at 0, so the carousel opens on the first theme with the back arrow
        // hidden.
        _targetForThemeImage.texture = _themeImages[themeNumber];
        _targetForThemeName.texture = _themenames[themeNumber];
        _targetForThemeImage.name = "T " + ( themeNumber + 1 ) ;
        _themePre.enabled = false;

        _scoreVal.text = StaticVariables._scoreVal.ToString();
        ChangeTiltOnlyTexture();
        if (gameConfigs.mee) { gameConfigs.mee.runActions(gameConfigs.MENU_page, 1); }

        // Initializes Unity Ads only when it is not already initialized, so returning to the menu
        // does not repeat it.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }

    }

    public void ChangeTiltTexture()
    {
        // Toggles tilting. Texture 0 marks it on and texture 1 off, the same mapping
        // ChangeTiltOnlyTexture uses to sync the icon without toggling.
        if (StaticVariables.tilting)
        {
            StaticVariables.tilting = false;
            _tilt.texture = _tiltTexture[1];
        }
        else
        {
            StaticVariables.tilting = true;
            _tilt.texture = _tiltTexture[0];
        }
    }

    public void ChangeTiltOnlyTexture()
    {
        if (StaticVariables.tilting)
        {

            _tilt.texture = _tiltTexture[0];
        }
        else
        {
            _tilt.texture = _tiltTexture[1];
        }
    }

    public void OnPromoSucess()
    {
        // GetGuns must run before SetGuns, because SetGuns rewrites the saved string from the
        // array.
        _gunandLevels.GetGuns();
        _gunandLevels.SetGuns();
        _gunandLevels.SetGunandLevelLocks(); 
    }

    public void OnPlayClick()
    {
        StaticVariables.mGamePage = eGamePage.ThemeSelection;
        _mainTitlePage.ReverseAll();
        _themeSelectionPage.CallAllAnims();

    }

    public void OnThemeBack()
    {
        StaticVariables.mGamePage = eGamePage.Title;
        _themeSelectionPage.ReverseAll();
        _mainTitlePage.CallAllAnims();
      
    }

    public void OnThemeSelection(int number)
    {
        StaticVariables.mGamePage = eGamePage.LevelSelection;
        // ThemeName is set before SetGunandLevelLocks, which reads it; number 3 gives "Theme3",
        // which is also the scene LevelClicked will load.
        StaticVariables.ThemeName = "Theme" + number;
        _themeSelectionPage.ReverseAll();

        Invoke("After", 0.8f);

        _missionSelctPage.CallAllAnims();
       
        _gunandLevels.SetGunandLevelLocks();

        _gunandLevels.OnLevelselectionPage();


    }
    public void OnMissionBack()
    {
        StaticVariables.mGamePage = eGamePage.ThemeSelection;
        // Cancels a pending After, which here toggles the mission page and would otherwise reshow
        // it after it is hidden.
        CancelInvoke("After");
        _missionPageParent.SetActive(false);
        _missionSelctPage.ReverseAll();

        _themeSelectionPage.CallAllAnims();
        

        // The levels offer is reversed only while active, because OnLevelselectionPage deactivates
        // it once all three themes have 15 levels.
        if (_gunandLevels.unlockSideDownLevels.gameObject.activeInHierarchy)
            _gunandLevels.unlockSideDownLevels.Reverse();
    }

    public void OnStoreClick()
    {
        // Leaving the gun shop for the store first tears the shop down, the same way
        // OnSettingsClick does.
        if ( _gunShopPageParent.activeInHierarchy )
        {
         
            _gunshopPage.ReverseAll();
            if (_gunandLevels.unlockSideDownGun.gameObject.activeInHierarchy)
                _gunandLevels.unlockSideDownGun.Reverse ();
            _gunShopPageParent.SetActive ( false );
         
        }
        StaticVariables.mGamePage = eGamePage.Store;

        _mainTitlePage.ReverseAll ();

        _storePage.CallAllAnims ();


        
    }

    public void StoreHome()
    {
        StaticVariables.mGamePage = eGamePage.Title;
        _storePage.ReverseAll();

        _mainTitlePage.CallAllAnims();
        
        
    }


   
    public void OnGunSelectionBack()
    {
        StaticVariables.mGamePage = eGamePage.LevelSelection;
        CancelInvoke("After1");
        _gunShopPageParent.SetActive(false);
        // Slides the gun offer out and, if it is active, the levels offer back in before the
        // mission page returns.
        if (_gunandLevels.unlockSideDownGun.gameObject.activeInHierarchy)
            _gunandLevels.unlockSideDownGun.Reverse();
        if (_gunandLevels.unlockSideDownLevels.gameObject.activeInHierarchy)
            _gunandLevels.unlockSideDownLevels.CallStart();
        _gunshopPage.ReverseAll();


        Invoke("After", 0.8f);

        _missionSelctPage.CallAllAnims();
    }
    
    /// <summary>
    /// _gunshop is true when settings open from the gun shop, which is then torn down instead of
    /// the title page.
    /// </summary>
    public void OnSettingsClick(bool _gunshop)
    {
        if (!_gunshop)
        {
            _mainTitlePage.ReverseAll();
        }
        else
        {
            _gunshopPage.ReverseAll();
            if (_gunandLevels.unlockSideDownGun.gameObject.activeInHierarchy)
                _gunandLevels.unlockSideDownGun.Reverse();
            _gunShopPageParent.SetActive(false);
        }
        StaticVariables.mGamePage = eGamePage.Settings;
        _setingsPage.CallAllAnims();
      
    }

    public void OnSettingsHomeClick()
    {
        StaticVariables.mGamePage = eGamePage.Title;
        _setingsPage.ReverseAll();

        _mainTitlePage.CallAllAnims();
       
    }

    public void LevelClicked(int number)
    {
        Debug.Log("LevelClicked");
        StaticVariables._levelNumber = number;
        StaticVariables.mGamePage = eGamePage.GamePlay;

        LoadingGame.levelname = StaticVariables.ThemeName;

        Application.LoadLevel("Loading");
    }

    public void OnGunShopClick()
    {
        StaticVariables.mGamePage = eGamePage.GunSelection;
        CancelInvoke("After");
        _gunshopPage.CallAllAnims();

        _missionPageParent.SetActive(false);
        _missionSelctPage.ReverseAll();

        _gunandLevels.OnGunSelecctionPage();

        Invoke("After1", 0.8f);

    }

    public void ThemeNext()
    {
        // Indices run 0 to 2, so the three theme arrays need at least three entries. The next
        // arrow hides on reaching 2 and ThemePre hides the back arrow on reaching 0; the object
        // name runs from "T 1" to "T 3".
        if (themeNumber < 2)
        {
            _themePre.enabled = true;
            themeNumber++;
            _targetForThemeImage.texture = _themeImages[themeNumber];
            _targetForThemeName.texture = _themenames[themeNumber];
            _targetForThemeImage.name = "T " + ( themeNumber + 1 );
            if (themeNumber == 2)
            {
                _themeNext.enabled = false;
            }
        }
    }

    public void OnMissionsBack()
    {
        // Unlike OnMissionBack, this leaves mGamePage and the levels side offer unchanged.
        CancelInvoke("After");
        _missionSelctPage.ReverseAll();
        _missionPageParent.SetActive(false);

        _themeSelectionPage.CallAllAnims();
       
    }

    public void ThemePre()
    {
        if (themeNumber > 0)
        {
            _themeNext.enabled = true;
            themeNumber--;
            _targetForThemeImage.texture = _themeImages[themeNumber];
            _targetForThemeName.texture = _themenames[themeNumber];
            _targetForThemeImage.name =  "T " + ( themeNumber + 1 );
            if (themeNumber == 0)
            {
                _themePre.enabled = false;
            }
        }
    }
    void After1()
    {
        if (!_gunShopPageParent.activeInHierarchy)
            _gunShopPageParent.SetActive(true);


    }

    void After()
    {
        // Toggles rather than only showing: if the page is already active when the 0.8 second
        // Invoke fires, it is hidden.
        if (!_missionPageParent.activeInHierarchy)
            _missionPageParent.SetActive(true);
        else
            _missionPageParent.SetActive(false);


    }

}
