using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The current game loop. It handles scoring, levels, colour schemes, modes and the end-of-round
/// popups. The timer is a separate component on the same object that is reached through
/// SendMessage.
/// </summary>
public class GameController : MonoBehaviour {

    [Header("Place Score Text Here")]
    public Text ScoreText;

    [Header("Place High Score Text Here")]
    public Text HighscoreText;

    [Header("Place Level Text Here")]
    public Text LevelText;

    [Header("Place Color Names Text Here")]
    public Text ColorNameText;

    /// <summary>
    /// The loops below index exactly 0 to 3, so fewer than 4 buttons throws.
    /// </summary>
    [Header("Place Only 4 Color Buttons")]
    public Image[] Buttons;

    [Header("4 Colors Only Whatever You Like")]
    [Header("But You Must Change Names Too")]
    public Color[] TotalColors;

    [Header("Edit Color Names Here")]
    public string[] ColorNames;

    [Header("Shapes Of Color Buttons")]
    public Sprite[] TotalShapes;

    /// <summary>
    /// Each entry is four indices into TotalColors, separated by colons, one per button. For
    /// example, "2:0:3:1" gives button 0 TotalColors[2]. Fewer than four parts, or a part that is
    /// not an integer, throws.
    /// </summary>
    [Header("You Can Create More Than 100 Schemes")]
    public string[] ColorSchemes;

    [Header("Place GameOver Popup Here")]
    public GameObject GameOverPanle;

    [Header("Level ProgressBar")]
    public Image LevelProgress;
    public GameObject LevelCompletePopup;

    [Header("Game Objects Play And Menu")]
    public GameObject[] mainMenuObjects;
    public GameObject[] GamePlayObjects;

    [Header("Sounds")]
    public AudioClip ButtonPressClip;
    public AudioClip RightAnswerClip;
    public AudioClip WrongAnswerClip;
    public AudioClip LevelCompleteClip;
    public AudioClip GameOverClip;

    // Set the first Value of Score and HighScore
    private int Score;
    private int hScore;

    public int Level = 1;
    public float NextLevelScore;
    public float NextLevelProgress;

    /// <summary>
    /// Points needed to finish a level scale with the level. For example, level 3 needs 20 × 3 =
    /// 60.
    /// </summary>
    public float NextLevelFactor = 20;

    // get the Current Scheme Color Value
    private int[] CurrentScheme;
    // get the Color Values
    private int CurrentColor;

    //Check easy hard Mode
    private bool EasyModeGame = true;

    void OnEnable()
    {
        GetSavedScore();
        GenerateNewGame();
    }
    
    public void GenerateNewGame()
    {
        if (Level == 0)
            Level = 1;

        NextLevelScore = NextLevelFactor * Level;

        UpdateUI();
        int RandomScheme = Random.Range(0, ColorSchemes.Length);
        int RandomShape = Random.Range(0, TotalShapes.Length);
        int[] TryingScheme = new int[4];
        for (int i = 0; i <= 3; i++)
        {
            TryingScheme[i] = int.Parse(ColorSchemes[RandomScheme].Split(':')[i]);
            Buttons[i].color = TotalColors[TryingScheme[i]];
            Buttons[i].sprite = TotalShapes[RandomShape];
        }
        CurrentScheme = TryingScheme;

        // Get a random Color Value
        CurrentColor = Random.Range(0, ColorNames.Length);
        // Get the Color Name Prom colorname array and place in the color name text
        ColorNameText.text = ColorNames[CurrentColor];

        // Get thecolor name text different color if not on easyMode
        if (!EasyModeGame)
        {
            // In hard mode the word is tinted with a random colour, which can differ from the
            // colour it names.
            ColorNameText.color = TotalColors[Random.Range(0, TotalColors.Length)];
        }
        else
        {
            ColorNameText.color = TotalColors[CurrentColor];
        }
    }
    
    public void ColorButtonPressed(int number)
    {
        // get The color as compare to the color of the name text
        if (Buttons[number].color == TotalColors[CurrentColor])
        {
            RightAnswer();
            AudioSource.PlayClipAtPoint(RightAnswerClip, transform.position);
        }
        else
        {
            WrongAnswer();
            AudioSource.PlayClipAtPoint(WrongAnswerClip, transform.position);
        }
    }

    private void RightAnswer()
    {
        Score++;
        if (Score > hScore)
        {
            hScore = Score;
            PlayerPrefs.SetInt("highscore", hScore);
        }
        // Float division gives the progress fraction. For example, 15 / 60 = 0.25 of the bar.
        NextLevelProgress = Score / NextLevelScore;
        LevelProgress.fillAmount = NextLevelProgress;
        if (Score >= NextLevelScore)
        {
            LevelComplete();
        }
        else
        {
            if (EasyModeGame)
            {
                if (Score > 10)
                {
                    // "AddTime", "Ticking" and "RestartTimer" must be handled by a component on
                    // this same GameObject.
                    SendMessage("AddTime", 1.5f);
                }
                else
                {
                    SendMessage("AddTime", 1);
                }
            }
            else
            {
                SendMessage("AddTime", 1);
            }
            GenerateNewGame();
        }
    }
    private void WrongAnswer()
    {
        GameOver();
        SendMessage("Ticking", false);
    }
    
    private void UpdateUI()
    {
        ScoreText.text = "SCORE - " + Score.ToString();
        HighscoreText.text = "HIGH SCORE - " + hScore.ToString();
        LevelText.text = Level.ToString();
    }

    public void GameOver()
    {
        AudioSource.PlayClipAtPoint(GameOverClip, transform.position);
        GameOverPanle.SetActive(true);
        // The payload is "score:highscore:level", which GameOverPopup.UpdateUI splits in that
        // order.
        GameOverPanle.SendMessage("UpdateUI", Score.ToString() + ":" + hScore.ToString() + ":" + Level.ToString());
    }

    public void TimerRestart()
    {
        // get The high score and Level Before Starting GamePlay
        GetSavedScore();
        SendMessage("RestartTimer");
    }
    public void GetSavedScore()
    {
        if (PlayerPrefs.HasKey("highscore"))
        {
            hScore = PlayerPrefs.GetInt("highscore");
            // The level is read only when "highscore" exists. It is 1 if "level" was never saved.
            Level = PlayerPrefs.GetInt("level", 1);
        }
    }   
    /// <summary>
    /// Button Method To Change The Value Of Boolean EasyModeGame To TRUE
    /// </summary>
    public void EasyMode()
    {
        //Set The Value OF Boolean To true
        EasyModeGame = true;
    }
    /// <summary>
    /// Button Method To Change The Value Of Boolean EasyModeGame To FALSE
    /// </summary>
    public void HardMode()
    {
        //Set The Value of Boolean To False
        EasyModeGame = false;
    }

    public void LevelComplete()
    {
        AudioSource.PlayClipAtPoint(LevelCompleteClip, transform.position);
        SendMessage("Ticking", false);
        Level++;
        // The level is saved here so that NextLevel's call to GetSavedScore reloads the same
        // value.
        PlayerPrefs.SetInt("level", Level);
        LevelCompletePopup.SetActive(true);
        // The payload is "highscore:level", which LevelCompletePopup splits in that order.
        LevelCompletePopup.SendMessage("UpdateUI", hScore.ToString() + ":" + Level.ToString());

    }

    public void NextLevel()
    {
        // The score must be reset before GenerateNewGame so the UI shows 0. Then the saved level
        // is reloaded, which gives a new NextLevelScore.
        ResetScore();
        GetSavedScore();
        GenerateNewGame();
        LevelCompletePopup.SetActive(false);
        SendMessage("RestartTimer");
    }

    public void ResetScore()
    {
        LevelProgress.fillAmount = 0;
        NextLevelProgress = 0;
        Score = 0;
        UpdateUI();
    }

    public void QuitGame()
    {
        foreach (GameObject obj in GamePlayObjects)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in mainMenuObjects)
        {
            obj.SetActive(true);
        }
    }

    public void ContinueGame()
    {
        TimerRestart();
        GameOverPanle.SetActive(false);

    }
    

    /// <summary>
    /// Called through SendMessage from the ad manager when a rewarded video finishes. It resumes
    /// the current round without resetting the score.
    /// </summary>
    public void ReceiveReward(GoogleMobileAds.Api.Reward reward) {
        ContinueGame();
    }
}
