/*
 * Tests for scene 0's ad manager and scene 1's older game, played through input lines with Press.
 * Ad behaviour is checked against the "[ad]" lines in the captured output. Game behaviour is
 * checked against the static Scoring and Timing fields of ColorSelection, the "HS" preference and
 * the screen text.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The ad manager, and the older single-screen game of scene 1.</summary>
public class AdsAndOlderGameTests : Play
{
    /// <summary>
    /// Finds which of the four colour names is on screen by looking for an active object with its
    /// upper-case name; Single throws, failing the test, if none or more than one is active.
    /// </summary>
    static string NameShown => new[] { "Red", "Yellow", "Green", "Blue" }.Single(n => Engine.Objects.Any(o => o.name == n.ToUpperInvariant() && o.activeInHierarchy));

    [Fact]
    public void BannerRepositionResizeHideShowAndNewId()
    {
        // Unlike Load, this runs no frame after loading, so the commands below reach the manager
        // before its first banner has finished.
        Application.LoadLevel(0);
        // The first banner is still loading: it is destroyed all the same, and only the new one shows.
        Press("send Admob RepositionBanner Bottom");
        NewAdmob.Admob.ResizeBanner(AdSize.Banner);
        Press("wait 0.1");
        Press("send Admob HideBanner");
        Press("send Admob ShowBanner");
        Press("send Admob ChangeBannerId other-banner");
        var expected = new[]
        {
            "[ad] banner colorselect-banner destroyed",
            "[ad] banner colorselect-banner SMART_BANNER Bottom",
            "[ad] banner colorselect-banner destroyed",
            "[ad] banner colorselect-banner BANNER Bottom",
            "[ad] banner colorselect-banner hidden",
            "[ad] banner colorselect-banner shown",
            "[ad] banner colorselect-banner destroyed",
            "[ad] banner other-banner BANNER Bottom",
        };
        // Only banner lines are kept, and Assert.Equal compares them in order, so each destroy
        // must come before the banner that replaces it.
        Assert.Equal(expected, output.ToString().Split('\n').Where(l => l.StartsWith("[ad] banner")));
    }

    [Fact]
    public void InterstitialIdChangesAndAnExitInterstitialQuitsWhenClosed()
    {
        Load(0);
        Press("send Admob ChangeInterstitialId other-interstitial");
        Press("send Admob ShowInterstitial");
        // Count scans the whole output, so the exit interstitial below raises this from 1 to 2.
        Assert.Equal(1, Count("[ad] interstitial other-interstitial"));
        Press("wait 0.1");
        // Once the ordinary interstitial closes, the application must still be running; only the
        // exit variant quits.
        Assert.False(Engine.HasQuit);
        Press("send Admob ShowExitInterstitial");
        Assert.Equal(2, Count("[ad] interstitial other-interstitial"));
        Press("wait 0.1");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void OlderGameRightWrongAndRestart()
    {
        Load(1);
        Press(NameShown);
        // One right answer gives score 1 and five seconds on the clock.
        Assert.Equal((1, 5), (ColorSelection.Scoring, ColorSelection.Timing));
        Assert.Contains("Score \" Score : 1\"", Screen);
        Assert.DoesNotContain("Restart", Screen);
        // Picks any name other than the one shown, which is a wrong answer.
        Press(new[] { "Red", "Yellow", "Green", "Blue" }.First(n => n != NameShown));
        Assert.Contains("Restart [button]", Screen);
        Assert.Equal(0, ColorSelection.Timing);
        Assert.Equal(1, PlayerPrefs.GetInt("HS"));
        Assert.Contains("HiScore \" Hi-Score : 1\"", Screen);
        // Holds the manager from before the restart, to check that it is reused rather than
        // created again.
        var ads = NewAdmob.Admob;
        Press("Restart");
        Assert.DoesNotContain("Restart", Screen);
        Assert.Equal((0, 3), (ColorSelection.Scoring, ColorSelection.Timing));
        // Single also proves that only one NewAdmob component exists after the restart.
        Assert.Same(ads, Engine.Objects.Select(o => o.GetComponent<NewAdmob>()).Single(a => a != null));
    }

    [Fact]
    public void OlderGameAddsOneSecondPastScoreTenAndEndsAtZero()
    {
        Load(1);
        for (int i = 0; i < 11; i++)
            Press(NameShown);
        // Eleven right answers give a score of 11 and 25 seconds.
        Assert.Equal((11, 25), (ColorSelection.Scoring, ColorSelection.Timing));
        Press(NameShown);
        // Past score ten a right answer adds one second, so the clock goes from 25 to 26.
        Assert.Equal(26, ColorSelection.Timing);
        // Waiting the full 26 seconds runs the clock to zero, which ends the game.
        Press("wait 26");
        Assert.Equal(0, ColorSelection.Timing);
        Assert.Contains("Restart [button]", Screen);
    }
}
