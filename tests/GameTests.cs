/*
 * Tests for scene 0, which start on the menu that the constructor loads. They play rounds by
 * pressing the coloured buttons through Answer and read the results from several places. Text
 * comes from Screen, components from Find, and saved values from the "highscore" and "level"
 * preferences. Sounds and ads are checked by counting output lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The current game, scene 0: menu, rounds, answers, levels and the popups.</summary>
public class GameTests : Play
{
    /// <summary>
    /// Runs after Play's constructor has reset the engine and cleared the preferences, so every
    /// test starts fresh on the menu.
    /// </summary>
    public GameTests() => Load(0);

    /// <summary>
    /// activeInHierarchy means an object under an inactive parent counts as hidden.
    /// </summary>
    static bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);

    [Fact]
    public void MenuShowsTheSavedHighScoreAndLevel()
    {
        Assert.Contains("HighscoreText \"HIGHSCORE - 0\"", Screen);
        Assert.Contains("LevelText \"1\"", Screen);
        Press("Easy");
        Answer(true);
        Answer(false);
        Press("Quit");
        // The score of 1 from the game that ended is saved, and the menu shows it after Quit.
        Assert.Contains("HighscoreText \"HIGHSCORE - 1\"", Screen);
        Assert.Contains("LevelText \"1\"", Screen);
    }

    [Fact]
    public void EasyStartsARoundWithTheNameInItsOwnColour()
    {
        Press("Easy");
        Assert.False(Shown("Easy"));
        Assert.Contains(Game.ColorNameText.text, Game.ColorNames);
        // In Easy mode the tint is the colour at the same index in TotalColors as the name's index
        // in ColorNames.
        Assert.Equal(Game.TotalColors[System.Array.IndexOf(Game.ColorNames, Game.ColorNameText.text)], Game.ColorNameText.color);
        // Intersect drops duplicates, so 4 means the buttons show four different palette colours.
        Assert.Equal(4, Game.Buttons.Select(b => b.color).Intersect(Game.TotalColors).Count());
        Assert.Contains("Score \"SCORE - 0\"", Screen);
        Assert.Contains("Time \"TIME - 03\"", Screen);
    }

    [Fact]
    public void HardTintsTheNameWithAnyColour()
    {
        Press("Hard");
        bool otherTint = false;
        // The test passes once any of forty fresh rounds tints the name with a colour other than
        // its own.
        for (int i = 0; i < 40; i++)
        {
            Game.GenerateNewGame();
            otherTint |= Game.ColorNameText.color != Game.TotalColors[System.Array.IndexOf(Game.ColorNames, Game.ColorNameText.text)];
        }
        Assert.True(otherTint);
    }

    [Fact]
    public void RightAnswerScoresAddsTimeAndStartsANewRound()
    {
        Press("Easy");
        float before = TimeLeft;
        Answer(true);
        Assert.Contains("Score \"SCORE - 1\"", Screen);
        // 0.05 is 1 out of the 20 points that level 1 needs.
        Assert.Equal(0.05f, Game.LevelProgress.fillAmount, 3);
        // The answer adds one second, and the frame run by the press takes off Time.deltaTime.
        Assert.Equal(before + 1 - Time.deltaTime, TimeLeft, 3);
        Assert.Equal(1, Count("[sound] RightAnswer"));
        Assert.Contains(Game.ColorNameText.text, Game.ColorNames);
    }

    [Theory]
    [InlineData("Easy", 1.5f)]
    [InlineData("Hard", 1f)]
    public void PastScoreTenEasyAddsMoreTime(string mode, float added)
    {
        Press(mode);
        // Ten right answers first, so the next answer is scored past ten.
        Answer(true, 10);
        float before = TimeLeft;
        Answer(true);
        // For example, in Easy 3 seconds become 4.5 minus one frame; in Hard only 1 second is
        // added.
        Assert.Equal(before + added - Time.deltaTime, TimeLeft, 3);
    }

    [Fact]
    public void WrongAnswerEndsTheGameAndSavesTheHighScore()
    {
        Press("Easy");
        Answer(true);
        Answer(false);
        Assert.Contains("[sound] WrongAnswer", output.ToString());
        Assert.True(Shown("GameOverPopup"));
        var popup = Find<GameOverPopup>();
        Assert.Equal(new[] { "SCORE - 1", "HIGH SCORE - 1", "LEVEL - 1" }, new[] { popup.ScoreText.text, popup.HighScoreText.text, popup.LevelText.text });
        float stopped = TimeLeft;
        Press("wait 1");
        // After game over the clock is stopped, so a second of waiting leaves the time unchanged.
        Assert.Equal(stopped, TimeLeft);
        Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void TimeRunningOutEndsTheGameAndSavesTheHighScore()
    {
        Press("Easy");
        Answer(true);
        // One right answer leaves about four seconds, so five seconds of waiting runs the clock
        // out.
        Press("wait 5");
        Assert.Equal(1, Count("[sound] GameOver"));
        Assert.True(Shown("GameOverPopup"));
        Assert.Equal("SCORE - 1", Find<GameOverPopup>().ScoreText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void LevelCompletesAtTwentyTimesTheLevelAndNextStartsTheNextOne()
    {
        // A stored high score of 5 is below the 20 reached here, so it is replaced.
        PlayerPrefs.SetInt("highscore", 5);
        Press("Easy");
        Answer(true, 19);
        Assert.False(Shown("LevelCompletePopup"));
        // The twentieth right answer reaches 20 × level 1 and completes the level.
        Answer(true);
        var popup = Find<LevelCompletePopup>();
        Assert.Equal(new[] { "HIGH SCORE - 20", "LEVEL - 2" }, new[] { popup.HighScoreText.text, popup.LevelText.text });
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Press("Next");
        Assert.False(Shown("LevelCompletePopup"));
        Assert.Contains("Score \"SCORE - 0\"", Screen);
        Assert.Contains("HighScore \"HIGH SCORE - 20\"", Screen);
        Assert.Contains("Level \"2\"", Screen);
        // The next target is 20 × level 2 = 40.
        Assert.Equal(40, Game.NextLevelScore);
        // The clock resets to 3 seconds, less the frame the press ran.
        Assert.Equal(3 - Time.deltaTime, TimeLeft, 3);
    }

    [Fact]
    public void PlayAgainStartsANewRoundAndQuitReturnsToTheMenu()
    {
        Press("Easy");
        Answer(true);
        Answer(false);
        Press("PlayAgain");
        Assert.False(Shown("GameOverPopup"));
        Assert.Contains("Score \"SCORE - 0\"", Screen);
        Assert.Contains("Level \"1\"", Screen);
        Answer(false);
        // Play Again keeps the level at 1.
        Assert.Equal("LEVEL - 1", Find<GameOverPopup>().LevelText.text);
        Press("Quit");
        Assert.True(Shown("Easy"));
        Assert.False(Shown("Game"));
    }

    [Fact]
    public void ContinueResumesTheRoundAfterTheRewardedVideo()
    {
        Press("Easy");
        Answer(true);
        Press("wait 5");
        Press("Continue");
        Assert.Equal(1, Count("[ad] rewarded video colorselect-rewarded"));
        Assert.False(Shown("GameOverPopup"));
        Assert.Contains("Score \"SCORE - 1\"", Screen);
        // Continue restores the clock to about 3 seconds, checked to one decimal place.
        Assert.Equal(3, TimeLeft, 1);
    }

    [Fact]
    public void ContinueWithNoVideoLoadedSaysSo()
    {
        Press("Easy");
        Answer(false);
        // Calling LoadAd again just before Continue is what makes Continue report that no video is
        // ready.
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build(), "");
        Press("Continue");
        Assert.Equal(0, Count("[ad] rewarded video colorselect-rewarded"));
        Assert.True(Shown("VideoNotAvailable"));
        Press("OK");
        Assert.False(Shown("VideoNotAvailable"));
        Assert.True(Shown("GameOverPopup"));
    }

    [Fact]
    public void AnInterstitialShowsOnEveryFourthGameOver()
    {
        Press("Easy");
        for (int game = 1; game <= 12; game++)
        {
            Answer(false);
            // Integer division: games 1 to 3 expect 0 interstitials, game 4 expects 1, and game 12
            // expects 3.
            Assert.Equal(game / 4, Count("[ad] interstitial colorselect-interstitial"));
            Press("PlayAgain");
        }
    }

    [Fact]
    public void RateUsOpensTheStoreAndExitQuits()
    {
        Press("RateUs");
        // Count compares whole trimmed lines, so the store link must match exactly.
        Assert.Equal(1, Count("[open] market://details?id=com.Pelnorex.ColorSelect"));
        Assert.False(Engine.HasQuit);
        Press("Exit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void TheLogoStopsAnimatingAfterItsTime()
    {
        Assert.Contains("Logo animating", Screen);
        Press("wait 1.9");
        Assert.Contains("Logo animating", Screen);
        Press("wait 0.2");
        // The logo is still animating at 1.9 seconds and is gone from the screen by 2.1 seconds.
        Assert.DoesNotContain("Logo", Screen);
    }

    [Fact]
    public void TheGameOverPopupSlidesInAndTranformMovesIt()
    {
        Press("Easy");
        Answer(false);
        var rect = Find<GameOverPopup>().GetComponent<RectTransform>();
        // The popup starts 800 units below its resting place and rises toward 0.
        Assert.Equal(-800, rect.anchoredPosition.y);
        Press("wait 0.5");
        Assert.InRange(rect.anchoredPosition.y, -800, -10);
        Press("wait 2");
        Assert.InRange(rect.anchoredPosition.y, -1, 0);
        Press("send GameOverPopup Tranform 100:300:5:x");
        // The argument reads as start 100, end 300, speed 5. One step covers 200 × 5/60 of the
        // gap, so x is about 116.67.
        Assert.Equal(100 + 200 * 5 / 60f, rect.anchoredPosition.x, 2);
        Press("wait 3");
        // After three seconds x has come to within one unit of 300.
        Assert.InRange(rect.anchoredPosition.x, 299, 300);
    }
}
