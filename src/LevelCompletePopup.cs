/*
 * Fills the high-score and level texts from a colon-separated "highscore:level" string passed to
 * UpdateUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletePopup : MonoBehaviour
{

    [Header("UI Items")]
    public Text HighScoreText;
    public Text LevelText;

    public void UpdateUI(string args)
    {
        var score = args.Split(':');

        HighScoreText.text = "HIGH SCORE - " + score[0];
        LevelText.text = "LEVEL - " + score[1];
    }
}
