using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// Shows the game-over stats and offers a rewarded continue, a replay or a quit. It also shows an
/// interstitial on every fourth game over.
/// </summary>
public class GameOverPopup : MonoBehaviour
{
    [Header("UI Items")]
    public Text ScoreText;
    public Text HighScoreText;
    public Text LevelText;

    public GameObject VideoNotAvailablePopup;
    // Just Assign One Isnterstitial On Particular Time//
    public int overTimes;
    [Header("GameController Component's Object")]
    // Just get the game controller componet from the main canvas panel//
    // and assign it to this variable//
    public GameController gc;


    // Show Video Advetisment Method
    public void ShowRewardVideo()
    {
        // This reads the ad manager directly, so it throws if ads are disabled and NewAdmob.Admob
        // is null.
        if (NewAdmob.Admob.rewardBasedVideo.IsLoaded())
        {
            NewAdmob.Admob.ShowRewardVideo();
        }
        else
        {
            VideoNotAvailablePopup.SetActive(true);
        }
    }

    public void UpdateUI(string args)
    {
        // The argument is expected in the form "score:highscore:level". Fewer parts throws.
        var score = args.Split(':');
        ScoreText.text = "SCORE - " + score[0];
        HighScoreText.text = "HIGH SCORE - " + score[1];
        LevelText.text = "LEVEL - " + score[2];
        overTimes++;
        // The counter resets at 4, so the interstitial shows on game overs 4, 8, 12 and so on.
        if (overTimes == 4)
        {
            overTimes = 0;
            NewAdmob.Admob.ShowInterstitial();
        }
    }

    public void PlayAgain()
    {
        gameObject.SetActive(false);
        // GenerateNewGame redraws the UI with the old score, and ResetScore then zeroes it and
        // redraws it.
        gc.GenerateNewGame();
        gc.TimerRestart();
        gc.ResetScore();
    }

    public void QuitGame()
    {
        gc.QuitGame();
    }
    
}
