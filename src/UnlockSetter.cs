/*
 * Loads saved progress into StaticVariables when enabled, and writes defaults back to PlayerPrefs
 * where nothing was saved: only the first gun unlocked and one level per theme.
 */
using UnityEngine;

public class UnlockSetter : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        
        FetchFromPrefs();

       
	}

    void FetchFromPrefs()
    {
        StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
        StaticVariables._unlockedGuns = PlayerPrefs.GetString("UnlockedGuns");
        if (StaticVariables._unlockedGuns == string.Empty || StaticVariables._unlockedGuns == null)
        {
            StaticVariables._unlockedGuns = "1_0_0_0_0_0_0_0_0_0";
            PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
        }
        StaticVariables._unlockedLevels1 = PlayerPrefs.GetInt("UnlockedLevels1");
        // A stored 0 also counts as unsaved, since GetInt returns 0 for an absent key.
        if (StaticVariables._unlockedLevels1 == 0)
        {
            StaticVariables._unlockedLevels1 = 1;
            PlayerPrefs.SetInt("UnlockedLevels1", 1);
        }

        StaticVariables._unlockedLevels2 = PlayerPrefs.GetInt("UnlockedLevels2");
        if (StaticVariables._unlockedLevels2 == 0)
        {
            StaticVariables._unlockedLevels2 = 1;
            PlayerPrefs.SetInt("UnlockedLevels2", 1);
        }

        StaticVariables._unlockedLevels3 = PlayerPrefs.GetInt("UnlockedLevels3");
        if (StaticVariables._unlockedLevels3 == 0)
        {
            StaticVariables._unlockedLevels3 = 1;
            PlayerPrefs.SetInt("UnlockedLevels3", 1);
        }
        // Score and selected gun get no default and read 0 when unsaved.
        StaticVariables._selectedGunNumber = PlayerPrefs.GetInt("SelectedGunNumber");
    }

    /// <summary>
    /// LockAll and UnlockAll change only StaticVariables and save nothing; LockAll also sets the
    /// score to 100000.
    /// </summary>
    void LockAll()
    {
        StaticVariables._unlockedGuns = "1_0_0_0_0_0_0_0_0_0";
        StaticVariables._unlockedLevels1 = 1;
        StaticVariables._unlockedLevels2 = 1;
        StaticVariables._unlockedLevels3 = 1;
        StaticVariables._scoreVal = 100000;

        

    }
    void UnlockAll()
    {
        // These values match the all-unlocked checks in GunsandLevelsUnlocker and on the
        // after-level page.
        StaticVariables._unlockedGuns = "1_1_1_1_1_1_1_1_1_1";
        StaticVariables._unlockedLevels1 = 15;
        StaticVariables._unlockedLevels2 = 15;
        StaticVariables._unlockedLevels3 = 15;
    }
}
