/*
 * Plays the game's audio through one static instance. Music and jingles swap the clip on this
 * object's AudioSource, shot and reload sounds are spawned from Resources prefabs, and a looping
 * background conversation runs on a GameObject it creates.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager _soundManager;

    public AudioClip _levelWin;
    public AudioClip _levelFail;
    public AudioClip _playArea;
    public AudioClip _menu;
    public AudioClip _shoot;
    public AudioClip _reload;
    public AudioClip _shellFall;
    public AudioClip _characterFall;
    public AudioClip _convertation;
    public AudioClip _convertation1;
    GameObject _audio;
    void OnEnable()
    {
        // Set by the first enabled instance; OnDisable clears it whichever instance is disabled.
        if (_soundManager == null)
            _soundManager = this;
    }
    void OnDisable()
    {
        if (_soundManager != null)
            _soundManager = null;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnLevelWin()
    {
        GetComponent<AudioSource>().clip = _levelWin;
        GetComponent<AudioSource>().Play();
        // Win, fail and menu mute the conversation loop, while OnPlayArea leaves it playing.
        StopConvertation();
    }
    public void OnLevelFail()
    {
        GetComponent<AudioSource>().clip = _levelFail;
        GetComponent<AudioSource>().Play();
        StopConvertation();
    }

    public void OnMenu()
    {
        GetComponent<AudioSource>().clip = _menu;
        GetComponent<AudioSource>().Play();
        StopConvertation();
    }

    public void OnPlayArea()
    {
        GetComponent<AudioSource>().clip = _playArea;
        GetComponent<AudioSource>().Play();
    }
    public void Shoot()
    {
		Instantiate(Resources.Load("ShootSound"), Vector3.zero,Quaternion.identity);
        // Schedules the reload sound one second after each shot.
        Invoke("OnReload", 1);
        Debug.Log("Shoot");
    }
    public void OnReload()
    {
		Instantiate(Resources.Load("ReloadSound"), Vector3.zero,Quaternion.identity);
    }
    public void CharacterFall()
    {
        AudioSource.PlayClipAtPoint(_characterFall, Vector3.zero);
    }

    public void SetConvertation()
    {
        if (_audio != null)
        {
            return;
        }
        // Integer Range excludes 10, so 6 to 9 (four of ten values) choose _convertation and 0 to
        // 5 choose _convertation1.
        int i = Random.Range(0, 10);
        _audio = new GameObject();
        _audio.AddComponent<AudioSource>();
       
        if ( i > 5 )
        {
            _audio.GetComponent<AudioSource>().clip = _convertation;
        }
        else
        {
            _audio.GetComponent<AudioSource>().clip = _convertation1;
        }
        _audio.GetComponent<AudioSource>().volume = 0.1f;
        _audio.GetComponent<AudioSource>().loop = true;
        _audio.GetComponent<AudioSource>().Play();
    }
    

    public void StopConvertation()
    {
        if (_audio != null)
        {
            // Only the volume drops to 0 and _audio stays set, so later SetConvertation calls
            // return early and the loop stays silent.
            _audio.GetComponent<AudioSource>().volume = 0;
        }
    }
}
