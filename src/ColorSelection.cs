/*
 * Runs a timed colour-word round in which the player must press the button that matches the word
 * object currently shown. One of four word objects and one of four background objects are shown at
 * random. A right press adds a point and time, then redraws both; a wrong press ends the round. A
 * once-a-second call counts Timing down, and Update copies Timing, Scoring and the saved "HS" high
 * score into the texts, showing the game-over canvas at zero.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class ColorSelection : MonoBehaviour {

    /// <summary>
    /// After RandomBtnTextGen exactly one of these four is active, and each click handler checks
    /// its own one to decide a right answer.
    /// </summary>
    public GameObject RedTXT;
    public GameObject YellowTXT;
    public GameObject GreenTXT;
    public GameObject BlueTXT;

    /// <summary>
    /// RandomColorCanGen leaves exactly one of these active, chosen independently of the word.
    /// </summary>
    public GameObject bc1;
    public GameObject bc2;
    public GameObject bc3;
    public GameObject bc4;

    /// <summary>
    /// Static, so shared by all instances; Start resets both.
    /// </summary>
    public static int Scoring;
    public static int Timing;

    public static int RandomCanvas;
    public static int RandomNumber;

    public GameObject GameOverCanvas;
    public GameObject Adbutton;

    public Text Score;
    public Text Time;
    public Text Hs;

	// Use this for initialization
	void Start () {
        // Creates the high-score key at 0 on first run.
        if (!PlayerPrefs.HasKey("HS"))
        {
            PlayerPrefs.SetInt("HS", 0);
        }
        RandomBtnTextGen();
        RandomColorCanGen();
        GameOverCanvas.SetActive(false);
        Timing = 3;
        // The first tick comes after one second, then one every second; starting from 3, the round
        // ends three seconds in unless time is earned.
        InvokeRepeating("TimeTicking", 1, 1);
        Scoring = 0;

    }

    
    public void TimeTicking()
    {
        // The guard stops the count at 0, which Update treats as game over.
        if (Timing > 0)
        {
            Timing--;
        }
     }

	// Update is called once per frame
	void Update () {
        Time.text = " Time : " + Timing;
        Score.text = " Score : " + Scoring;
        Hs.text = " Hi-Score : " + PlayerPrefs.GetInt("HS");
        // The high score is saved as soon as the score passes it, not only at game over.
        if (Scoring > PlayerPrefs.GetInt("HS"))
        {
            PlayerPrefs.SetInt("HS", Scoring);
        }
        if (Timing == 0)
        {
            GameOverCanvas.SetActive(true);
        }
    }

    public void RebBtnClick()
    {
        if (RedTXT.activeSelf)
        {
            // Bonus time drops once the score passes 10: at Scoring 10 the press adds 2 seconds
            // and makes it 11, and from 11 on each press adds 1.
            if (Scoring > 10)
            {
                Timing=Timing+1;
                Scoring++;
            }
            else {
                Timing=Timing+2;
                Scoring++;
            }
            // A new word and background are drawn after every right answer.
            RandomBtnTextGen();
            RandomColorCanGen();
        }
        else
        {
            GameOverCanvas.SetActive(true);
            // Zeroing Timing keeps the overlay on, since Update shows it whenever Timing is 0.
            Timing = 0;
        }
    }
    public void BlueBtnClick()
    {
        if (BlueTXT.activeSelf)
        {
            if (Scoring > 10)
            {
                Timing = Timing + 1;
                Scoring++;
            }
            else
            {
                Timing = Timing + 2;
                Scoring++;
            }
            RandomBtnTextGen();
            RandomColorCanGen();
        }
        else
        {
            GameOverCanvas.SetActive(true);
            Timing = 0;
        }
    }
    public void GreenBtnClick()
    {
        if (GreenTXT.activeSelf)
        {
            if (Scoring > 10)
            {
                Timing = Timing + 1;
                Scoring++;
            }
            else
            {
                Timing = Timing + 2;
                Scoring++;
            }
            RandomBtnTextGen();
            RandomColorCanGen();
        }
        else
        {
            GameOverCanvas.SetActive(true);
            Timing = 0;
        }
    }
    public void YellowBtnClick()
    {
        if (YellowTXT.activeSelf)
        {
            if (Scoring > 10)
            {
                Timing = Timing + 1;
                Scoring++;
            }
            else
            {
                Timing = Timing + 2;
                Scoring++;
            }
            RandomBtnTextGen();
            RandomColorCanGen();
        }
        else
        {
            GameOverCanvas.SetActive(true);
            Timing = 0;
        }
    }
    void RandomColorCanGen()
    {
        // The integer overload excludes the upper bound, so the value is 0 to 3 and one branch
        // always runs.
        RandomCanvas = Random.Range(0, 4);
        print(RandomCanvas);
        if (RandomCanvas == 0)
        {
            bc1.SetActive(true);
            bc2.SetActive(false);
            bc3.SetActive(false);
            bc4.SetActive(false);
        }
        else if (RandomCanvas == 1)
        {
            bc1.SetActive(false);
            bc2.SetActive(true);
            bc3.SetActive(false);
            bc4.SetActive(false);
        }
        else if (RandomCanvas == 2)
        {
            bc1.SetActive(false);
            bc2.SetActive(false);
            bc3.SetActive(true);
            bc4.SetActive(false);
        }
        else if (RandomCanvas == 3)
        {
            bc1.SetActive(false);
            bc2.SetActive(false);
            bc3.SetActive(false);
            bc4.SetActive(true);
        }
    }
    /// <summary>
    /// Shows one of the four word objects and hides the rest, separately from the background pick.
    /// </summary>
    void RandomBtnTextGen()
    {
         RandomNumber = Random.Range(0, 4);
        if (RandomNumber == 0)
        {
            RedTXT.SetActive(true);
            YellowTXT.SetActive(false);
            BlueTXT.SetActive(false);
            GreenTXT.SetActive(false);
        }
        else if (RandomNumber == 1)
        {
            RedTXT.SetActive(false);
            YellowTXT.SetActive(true);
            BlueTXT.SetActive(false);
            GreenTXT.SetActive(false);
        }
        else if (RandomNumber == 2)
        {
            RedTXT.SetActive(false);
            YellowTXT.SetActive(false);
            BlueTXT.SetActive(true);
            GreenTXT.SetActive(false);
        }
        else if (RandomNumber == 3)
        {
            RedTXT.SetActive(false);
            YellowTXT.SetActive(false);
            BlueTXT.SetActive(false);
            GreenTXT.SetActive(true);
        }
    }
  

}
