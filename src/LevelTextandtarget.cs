/*
 * Holds one level's settings and pushes them into shared state. OnEnable copies camera, wind,
 * distance and day mode into StaticVariables, and Start fills the GameManager labels, freezes game
 * time and reformats the description.
 */
using UnityEngine;

public class LevelTextandtarget : MonoBehaviour
{
    public string _levelDescriptionText;
    public int _levelTargetCount;

    public int _fontSize;
    public int _targetTime;
    public int _cameraNumber;

    public bool dayMode;
    public bool killwithOneBullet;

    public string _extraDis;
    public string _extraWind;

    void OnEnable()
    {
        StaticVariables._camNumber = _cameraNumber;
        StaticVariables._wind = _extraWind;
        StaticVariables._dis = _extraDis;
        StaticVariables.dayMode = dayMode;
        
        
    }

    void Start()
    {
        GameManager._manager.targetCountOnLevel = _levelTargetCount;
        GameManager._manager._description.text = _levelDescriptionText;
        GameManager._manager._LevelNo.text = "Level : " + StaticVariables._levelNumber;
        // The hint shows if either distance or wind is set, and an empty wind shows as 0, so "300"
        // and "" give Distance: 300 and Wind: 0.
        if (_extraDis != string.Empty || _extraWind != string.Empty)
        {
            if (_extraWind == string.Empty)
                _extraWind = "0";
            GameManager._manager._hint.text = "Distance: " + _extraDis + "                 Wind: " + _extraWind;
            GameManager._manager._hintTexture.enabled = true;
        }
        else
        {
            GameManager._manager._hintTexture.enabled = false;
            GameManager._manager._hint.text = string.Empty;
        }
        // A timeScale of 0 freezes game time; the menu scripts' OnEnable and LoadingGame.Start set
        // it back to 1.
        Time.timeScale = 0;

        StaticVariables.killWithOneBullet = killwithOneBullet;

        After();

     }

    void After()
    {
        if (_fontSize != 0)
        {
            GameManager._manager._description.fontSize = _fontSize;
        }
        string[] _code = new string[] { _levelDescriptionText };
       // Each dash starts a new line and every piece ends with a newline, so "Find-Kill" becomes
       // "Find\nKill\n". A fontSize of 0 keeps the label's current size.
       if ( _levelDescriptionText.Contains("-"))
          _code = _levelDescriptionText.Split('-');
        string temp = string.Empty;
        for (int i = 0; i < _code.Length; i++)
        {
            temp += _code[i] + "\n";
        }
        GameManager._manager._description.text = temp;
    }
}
