/*
 * Keeps gun and level unlocks in step between PlayerPrefs, StaticVariables and the shop and
 * level-select objects. Guns exist as an underscore-separated string in StaticVariables and
 * PlayerPrefs, and as the int array _unlockGuns indexed by gun. GetGuns turns the string into the
 * array, and SetGuns turns the array back into the string, saves it and refreshes the shop. Level
 * locks follow the current ThemeName and the unlocked count for that theme.
 */
using UnityEngine;

public class GunsandLevelsUnlocker : MonoBehaviour
{

    public GameObject[] _gunLocks;
    public GameObject[] _levelLocks;
    public GameObject[] _avialable;
    public GameObject[] _equip;
 
    public int[] _unlockGuns;
    public int[] _gunCosts;

    public MoveUIBase  unlockSideDownGun;
    public MoveUIBase unlockSideDownLevels;

    public MoveUIBase Get500DownLevels;

    public ButtonAnims sideUnlockAllGuns;
    public ButtonAnims sideUnlockAlllevels;

    public ButtonAnims SideGet500DownLevels;

    static int gunSelectionLoaded = 0;
    static int levelSelctionLoaded = 0;


    // Use this for initialization
    void Start()
    {
      
        // Sized for ten guns to match the ten-part unlock string. GetGuns fills it before SetGuns
        // writes it back, and this order keeps the saved unlocks.
        _unlockGuns = new int[10];
        GetGuns();
        SetGuns();
        SetGunandLevelLocks();
    }

    public void OnGunSelecctionPage()
    {
        // With all ten guns unlocked, the gun side offer is hidden. Otherwise it starts, the
        // Get500 panel shows and the levels offer is reversed; OnLevelselectionPage mirrors this
        // for levels.
        if (StaticVariables._unlockedGuns == "1_1_1_1_1_1_1_1_1_1")
        {
            unlockSideDownGun.gameObject.SetActive(false);
        }
        else
        {
            unlockSideDownGun.CallStart();
            Get500DownLevels.gameObject.SetActive(true);
            Get500DownLevels.CallStart();
            unlockSideDownLevels.Reverse();

            if (gunSelectionLoaded < 2)
                gunSelectionLoaded++;
            else
            {
                gunSelectionLoaded = 0;
            }
        }
    }

    public void OnGunSelecctionPage1()
    {
        Get500DownLevels.gameObject.SetActive(false);
    }

    public void OnLevelselectionPage()
    {
        if (StaticVariables._unlockedLevels1 == 15 && StaticVariables._unlockedLevels2 == 15 && StaticVariables._unlockedLevels3 == 15)
        {
            unlockSideDownLevels.gameObject.SetActive(false);
        }
        else
        {
            unlockSideDownLevels.CallStart();
            Get500DownLevels.gameObject.SetActive(true);
            Get500DownLevels.CallStart();
            unlockSideDownGun.Reverse();

            if (levelSelctionLoaded < 2)
                levelSelctionLoaded++;
            else
            {
                levelSelctionLoaded = 0;
            }

        }

    }

    #region Guns
    public void GetGuns()
    {
        FetchFromPrefs();
        if (!string.IsNullOrEmpty(StaticVariables._unlockedGuns))
        {
            // Each part fills one array slot, so "1_0_1" sets slots 0 to 2 to 1, 0 and 1. Slots
            // past the parsed parts keep their values, and an empty string leaves the array
            // unchanged.
            string[] _codes = StaticVariables._unlockedGuns.Split('_');
            for (int i = 0; i < _codes.Length; i++)
            {
                _unlockGuns[i] = int.Parse(_codes[i]);
            }
        }
    }

    void FetchFromPrefs()
    {
        StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
        StaticVariables._unlockedGuns = PlayerPrefs.GetString("UnlockedGuns");
        StaticVariables._unlockedLevels1 = PlayerPrefs.GetInt("UnlockedLevels1");
        StaticVariables._unlockedLevels2 = PlayerPrefs.GetInt("UnlockedLevels2");
        StaticVariables._unlockedLevels3 = PlayerPrefs.GetInt("UnlockedLevels3");
        StaticVariables._selectedGunNumber = PlayerPrefs.GetInt("SelectedGunNumber");
    }

    public void SetGuns()
    {
        string _tem = string.Empty;
        for (int i = 0; i < _unlockGuns.Length; i++)
        {
            // There is no separator after the last entry, so {1,0,1} gives "1_0_1".
            if (i != _unlockGuns.Length - 1)
            {
                _tem += _unlockGuns[i].ToString() + "_";
            }
            else
                _tem += _unlockGuns[i].ToString();
        }

        StaticVariables._unlockedGuns = _tem;

        for (int i = 0; i < _unlockGuns.Length; i++)
        {
            // A locked gun hides its availability texture and its equip object. Lock objects are
            // only ever hidden here, never shown again.
            if (_unlockGuns[i] == 0)
            {
                _avialable[i].GetComponent<GUITexture>().enabled = false;
                _equip[i].SetActive(false);
            }
            else
            {
                _avialable[i].GetComponent<GUITexture>().enabled = true;
                _gunLocks[i].SetActive(false);
                _equip[i].SetActive(true);
            }
        }
        // Whichever menu singleton is active shows the score, MainMenu first. The score itself is
        // saved by PurchaseGun, not here.
        if (MainMenu._menu)
        {
            MainMenu._menu._scoreVal.text =StaticVariables._scoreVal+ "";
        }
        else if (GunSelectionAfterLevelComplete._gunSelectAfterLEvelUp)
        {
           GunSelectionAfterLevelComplete._gunSelectAfterLEvelUp._scoreVal.text = StaticVariables._scoreVal + "";
        }
        PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);

    }

    #endregion

    #region Levels

    public void SetGunandLevelLocks()
    {
        // Relocks the first 15 levels, then unlocks the first N for the current theme. For
        // example, Theme2 with _unlockedLevels2 = 4 hides locks 0 to 3 and leaves 4 to 14 locked;
        // any other theme name leaves all 15 locked.
        for (int i = 0; i < 15; i++)
        {
            _levelLocks[i].SetActive(true);
        }

        if (StaticVariables.ThemeName == "Theme1")
        {
            for (int i = 0; i < StaticVariables._unlockedLevels1; i++)
            {
                _levelLocks[i].SetActive(false);
            }
        }
        if (StaticVariables.ThemeName == "Theme2")
        {
            for (int i = 0; i < StaticVariables._unlockedLevels2; i++)
            {
                _levelLocks[i].SetActive(false);
            }
        }
        if (StaticVariables.ThemeName == "Theme3")
        {
            for (int i = 0; i < StaticVariables._unlockedLevels3; i++)
            {
                _levelLocks[i].SetActive(false);
            }

        }

    }
    #endregion

    public void PurchaseGun(int number)
    {
        Debug.Log("Buy Call back --");
        // The score must be strictly greater than the cost. With a cost of 1000, a score of 1000
        // buys nothing, and 1001 leaves 1 and unlocks the gun. SetGuns saves the unlock string,
        // then the new score is saved.
        if (StaticVariables._scoreVal > _gunCosts[number])
        {
            StaticVariables._scoreVal -= _gunCosts[number];
            _unlockGuns[number] = 1;
            SetGuns();
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
    }

    public void EquipGun(int number)
    {
        StaticVariables._selectedGunNumber = number;
        PlayerPrefs.SetInt("SelectedGunNumber", number);
    }

    void Update()
    {
    }

     
}
