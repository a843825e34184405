/*
 * Shows a loading screen for about one second, then loads the scene named in the static levelname,
 * or "Menu" when none was set. Each frame adds deltaTime to the fill, which drives the bar, the
 * percent text and a bullet sliding along the bar, while a coroutine animates the dots.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingGame : MonoBehaviour {

    public Image Bar;
    public static string levelname;
    public GUIText _loadingText;


    bool loadGame;
    float FillAMount;

    public Text Perc;

    public Image BarBG;
    float BGLength;

    public GameObject bullet;
    Vector3 Bulpos;
    float initx;

	// Use this for initialization
	void Start () {
        FillAMount = 0;
        // The game starts here, so this is where it learns the platform it runs on.
        StaticVariables.forMobile = Application.isMobilePlatform;
        Time.timeScale = 1;
        StartCoroutine(SetText("..."));

        BGLength =  BarBG.GetComponent<RectTransform>().rect.width;

        Bulpos = bullet.transform.localPosition;
        initx = Bulpos.x;
        
	}

    void After()
    {
        
        loadGame = true;
      
    }

    
	
	// Update is called once per frame
	void Update () {

        if ( levelname == null )
        {
            levelname = "Menu";
        }
        FillAMount += Time.deltaTime;
        // Loading is requested once the fill reaches 1; the clamp after it keeps the display at
        // 100%.
        if ( FillAMount >= 1 )
        {
            Application.LoadLevel ( levelname );
        }

        if ( FillAMount > 1 )
        {
            FillAMount = 1;
        }
        Perc.text = ((int)( FillAMount * 100 ) ).ToString () + "%";
        Bar.fillAmount = FillAMount;

        // The bullet moves by fill times bar width, so a 400-wide bar at 0.5 puts it 200 to the
        // right of its start.
        Bulpos.x = initx + FillAMount * BGLength;

        bullet.transform.localPosition = Bulpos;


	}

    IEnumerator SetText(string _text)
    {
        string temp = string.Empty;
        for (int i = 0; i < _text.Length; i++)
        {
            // Inserting at index i appends, so the text runs ".", "..", "..." in 0.2 second steps,
            // then a new coroutine starts it over.
            temp = temp.Insert(i, _text[i].ToString());
            _loadingText.text = temp;
            yield return new WaitForSeconds(0.2F);
        }
        StartCoroutine(SetText("...") );
    }
}
