/*
 * Each time the menu object is enabled, shows the saved high score and level, or 0 and level 1
 * when no high score is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScoreUpdater : MonoBehaviour {

    public Text HighscoreText;
    public Text LevelText;

    void OnEnable()
    {
        if (PlayerPrefs.HasKey("highscore"))
        {
            HighscoreText.text = "HIGHSCORE - " + PlayerPrefs.GetInt("highscore");
            LevelText.text = PlayerPrefs.GetInt("level", 1).ToString();
        }
        else
        {
            LevelText.text = "1";
            HighscoreText.text = "HIGHSCORE - 0";
        }
    }
}
