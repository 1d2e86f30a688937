/*
 * Drives the game through scripted runs and checks the text each run prints. Each test builds a
 * semicolon-separated script of commands such as press, wait, tap, land, hit and show, and passes
 * it to Run from the statically imported Host. Shows splits the output so that shows[i] holds what
 * the i-th show in the script printed. When two runs share one Data directory, or a test reads
 * PlayerPrefs.txt from it, the test is checking what one run saves for the next. Data's key=value
 * pairs seed that directory before the run, so owned skins or a balance can exist from the start.
 */
using System.IO;
using System.Linq;
using Xunit;
using static Host;

/// <summary>
/// One test a scenario of the game, each played from the start.
/// </summary>
public class ScenarioTests
{
    [Fact]
    public void MenuOpens()
    {
        // After 72 waits the Play button is still not enabled, and four more waits enable it; both
        // background quads and the red skin preview are already drawn in the first show.
        string[] shows = Shows(Run("show;wait 72;show;wait 4;show"));
        Assert.DoesNotContain("Play [on]", shows[1]);
        Assert.Contains("Play [on]", shows[2]);
        Assert.Contains("Quad1 gradient #9AA54FFF-#F78648FF y 17", shows[0]);
        Assert.Contains("Quad2 gradient #F78648FF-", shows[0]);
        Assert.Contains(" y 85", shows[0]);
        Assert.Contains("PlayerSkin sprite red", shows[0]);
        Assert.Contains("\"SMOKE ON\"", shows[2]);
        Assert.Contains("\"SHADOWS OFF\"", shows[2]);
        Assert.Contains("\"MUSIC ON\"", shows[2]);
    }

    [Fact]
    public void SettingsSwitchAndAreSaved()
    {
        string data = Data();
        // Toggles all three settings once, so each one flips from its default (SMOKE ON, SHADOWS
        // OFF, MUSIC ON) to the opposite value.
        string output = Run(Menu + "press Smoke;press Shadows;press Music;wait 1;show;press Play;wait 2;tap;show", data);
        string[] shows = Shows(output);
        Assert.Contains("\"SMOKE OFF\"", shows[0]);
        // Only output printed after the settings change is searched, so smoke clones spawned
        // earlier do not count; after the switch, neither the game nor the menu may spawn smoke.
        Assert.DoesNotContain("Smoke(Clone)", output.Split("SMOKE OFF")[1]);
        Assert.Contains("quality 2, shadows Soft", shows[0]);
        Assert.Contains("\"SHADOWS ON\"", shows[0]);
        Assert.Contains("\"MUSIC OFF\"", shows[0]);
        Assert.Contains("quality 2", shows[1]);
        Assert.DoesNotContain("AudioSource.Play", output);

        // The same data directory is reused, so the first show must already read the saved
        // OFF/ON/OFF values. Toggling them again restores smoke, quality 0 with no shadows, and
        // music.
        shows = Shows(Run(Menu + "show;press Smoke;press Shadows;press Music;show;press Play;wait 2;tap", data));
        Assert.Contains("\"SMOKE OFF\"", shows[0]);
        Assert.Contains("\"SHADOWS ON\"", shows[0]);
        Assert.Contains("\"MUSIC OFF\"", shows[0]);
        Assert.Equal(1, Count(shows[1], "Smoke(Clone)"));
        Assert.Contains("quality 0, shadows None", shows[1]);
        Assert.Contains("AudioSource.Play Player", shows[1]);
    }

    [Fact]
    public void SignInRunsOnTheFirstMenu()
    {
        // Sign-in cycle: authenticating at start, signed in after 80 waits, signed out by the
        // first press, then disabled while signing in again. The press during that time prints "no
        // button SignIn", and two more waits finish the sign-in.
        string output = Run("show;wait 80;show;press SignIn;wait 1;show;press SignIn;wait 1;show;press SignIn;wait 2;show");
        string[] shows = Shows(output);
        Assert.Contains("LoggedAs \"Authenticating...\"", shows[0]);
        Assert.Contains("LoggedAs \"Welcome ", shows[1]);
        Assert.Contains("SignIn [on] \"Signout\"", shows[1]);
        Assert.Contains("SignIn [on] \"Signin\"", shows[2]);
        Assert.Contains("SignIn [off]", shows[3]);
        Assert.Contains("no button SignIn", output);
        Assert.Contains("SignIn [on] \"Signout\"", shows[4]);
    }

    [Fact]
    public void AchievementsAndLeaderboardOpenOrSignIn()
    {
        // Achievements is pressed twice and Leaderboard three times, across both the menu and the
        // game-over screen. Only two of each are expected to open the platform UI.
        string output = Run(Menu + "press Achievements;press Leaderboard;press SignIn;wait 1;press Leaderboard;wait 1;show;"
            + "wait 2;press Play;wait 2;tap;hit;wait 1;press Achievements;press Leaderboard");
        Assert.Equal(2, Count(output, "Social.ShowAchievementsUI"));
        Assert.Equal(2, Count(output, "Social.ShowLeaderboardUI"));
        Assert.Contains("LoggedAs \"Authenticating...\"", Shows(output)[0]);
    }

    [Fact]
    public void StarAndAdTest()
    {
        // Both buttons only hand off to the platform, so the test checks for the logged calls and
        // not for a change on screen.
        string output = Run(Menu + "press Star;press AdTest");
        Assert.Contains("Application.OpenURL market://details?id=com.melvetra.jumper", output);
        Assert.Contains("HeyzapAds.ShowMediationTestSuite", output);
    }

    [Fact]
    public void PlayClimbsFromMoverToMover()
    {
        // Each land then tap scores one point and moves the next mover up 6. After one landing
        // Mover2 sits at y 6; after four, Mover1 is at 18 and Mover2 at 24, and timeScale has
        // risen to 1.1. During wait 5 only the mover not yet landed on changes x. A final tap with
        // no land ends the run and shows Restart.
        string[] shows = Shows(Run(Play + "tap;show;land;tap;show;wait 5;show;land;tap;land;tap;land;tap;show;tap;wait 1;show"));
        Assert.Contains("state Alive", shows[0]);
        Assert.Contains("Score \"1\"", shows[1]);
        Assert.Matches(@"Mover2 sprite Rectangle at \([-\d.]+, 6\)", shows[1]);
        Assert.Equal(X(shows[1], "Mover1"), X(shows[2], "Mover1"));
        Assert.NotEqual(X(shows[1], "Mover2"), X(shows[2], "Mover2"));
        Assert.Contains("Score \"4\"", shows[3]);
        Assert.Contains("timeScale 1.1", shows[3]);
        Assert.Matches(@"Mover1 sprite Rectangle at \([-\d.]+, 18\)", shows[3]);
        Assert.Matches(@"Mover2 sprite Rectangle at \([-\d.]+, 24\)", shows[3]);
        Assert.Contains("Restart [on]", shows[4]);
    }

    [Fact]
    public void GameOverPaysReportsAndSavesTheRecord()
    {
        string data = Data();
        string again = "press Restart;wait 2;tap;hit;wait 1;show;";
        // Four game overs in total: the first after climbing 2, then three restarts that each die
        // after a single tap. Only the first earns money 2 and a new record.
        string output = Run(Play + Climb(2) + "hit;wait 1;show;" + again + again + again, data);
        string[] shows = Shows(output);
        Assert.Contains("Social.ReportScore 2 YOUR_LEADERBOARD_ID_SCORE", output);
        Assert.Contains("Social.ReportProgress YOUR_ACHIEVEMENT_ID_FIRST_STEPS 100", output);
        Assert.Contains("Money \"2\"", shows[0]);
        Assert.Contains("Record \"NEW RECORD\"", shows[0]);
        Assert.DoesNotContain("NEW RECORD", shows[1]);
        Assert.Contains("jump_record=2", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        // A banner is shown at every game over (4). The Watch offer appears only at the third, and
        // the single interstitial comes after the last Watch offer, at the fourth.
        Assert.Equal(4, Count(output, "HZBannerAd.ShowWithOptions bottom"));
        Assert.Equal(new[] { false, false, true, false }, shows.Select(s => s.Contains("Watch [on]")));
        Assert.Equal(1, Count(output, "HZInterstitialAd.Show"));
        Assert.True(output.IndexOf("HZInterstitialAd.Show") > output.LastIndexOf("Watch [on]"));
    }

    [Fact]
    public void RewardedVideoPaysOnce()
    {
        string again = "press Restart;wait 2;tap;hit;wait 1;";
        // The Watch button appears at the third game over. Its first press pays 50 and disables
        // the button, so the second press prints "no button Watch" and no second video is shown.
        string output = Run(Play + "tap;hit;wait 1;" + again + again + "press Watch;show;press Watch");
        Assert.Equal(1, Count(output, "HZIncentivizedAd.Show"));
        Assert.Contains("Money \"50\"", Shows(output)[0]);
        Assert.Contains("Watch [off]", Shows(output)[0]);
        Assert.Contains("Rewarded \"+50\"", Shows(output)[0]);
        Assert.Contains("no button Watch", output);
    }

    [Fact]
    public void NoAdsGoesToBillingAndPremiumSeesNoAds()
    {
        string output = Run(Play + "tap;hit;wait 1;press NoAds;show");
        Assert.Contains("Billing no_ads $8.40 unpaid", output);
        Assert.Contains("NoAds [on]", Shows(output)[0]);

        string again = "press Restart;wait 2;tap;hit;wait 1;show;";
        // With the no-ads balance seeded, four game overs show no NoAds button, no banner and no
        // interstitial.
        output = Run(Play + "tap;hit;wait 1;show;" + again + again + again, Data("soomla_balance_no_ads=1"));
        Assert.DoesNotContain("NoAds", output);
        Assert.DoesNotContain("HZBannerAd", output);
        Assert.DoesNotContain("HZInterstitialAd", output);
    }

    [Fact]
    public void ShareHandsTheScreenshotToTheShareSheet()
    {
        string data = Data();
        // Climbing one scores 1, so the share text carries that score; the screenshot is written
        // into the data directory and passed to the share intent as a file URI.
        string output = Run(Play + Climb(1) + "hit;wait 1;press Share;wait 3", data);
        string screenshot = Path.Combine(data, "screenshot.png");
        Assert.True(File.Exists(screenshot));
        Assert.Contains("startActivity android.content.Intent setAction(android.content.Intent.ACTION_SEND)", output);
        Assert.Contains("android.net.Uri.parse(file://" + screenshot + ")", output);
        Assert.Contains("My best score is 1!", output);
    }

    [Fact]
    public void ShopListsEveryGoodCheapestFirst()
    {
        string output = Run(Menu + "press Shop;wait 2;show", Data("soomla_balance_blue=1;soomla_equipped_blue=1;soomla_balance_currency_muffin=30"));
        // Every shop row printed as an Item(Clone) line is collected, whether or not it appears
        // inside a show.
        string[] items = output.Split('\n').Where(l => l.StartsWith("Item(Clone)")).ToArray();
        Assert.Equal(23, items.Length);
        Assert.Contains("Money \"30\"", output);
        Assert.Equal("Item(Clone) no_ads \"NO ADS\" sprite no_ads price $8.40", items[0]);
        Assert.Contains("Item(Clone) blue \"BLUE\" sprite blue owned equipped", items);
        Assert.Contains("Item(Clone) red \"RED\" sprite red price 200", items);
        // The first row, no_ads, has a dollar price and is skipped. The remaining rows that are
        // not owned must have integer prices in ascending order, ending at 1250.
        int[] prices = items.Skip(1).Where(l => l.Contains(" price ")).Select(l => int.Parse(l.Split(" price ")[1])).ToArray();
        Assert.Equal(prices.OrderBy(p => p), prices);
        Assert.Equal(1250, prices.Last());
    }

    [Fact]
    public void BuyingASkinTakesThePrice()
    {
        // With 250 money, buying blue leaves 50, so blue costs 200. Green also costs 200, so
        // trying to buy it fails with "not enough" and leaves the money and the row unchanged.
        string output = Run(Menu + "press Shop;wait 2;item blue;show;item green;show", Data("soomla_balance_currency_muffin=250"));
        string[] shows = Shows(output);
        Assert.Contains("Money \"50\"", shows[0]);
        Assert.Contains("Item(Clone) blue \"BLUE\" sprite blue owned", shows[0]);
        Assert.Contains("Social.ReportProgress YOUR_ACHIEVEMENT_ID_BEGINNER 100", output);
        Assert.Contains("StoreInventory.BuyItem green: not enough", shows[0]);
        Assert.Contains("Money \"50\"", shows[1]);
        Assert.Contains("Item(Clone) green \"GREEN\" sprite green price 200", shows[1]);
    }

    [Fact]
    public void PressingAnOwnedSkinEquipsIt()
    {
        string data = Data("soomla_balance_red=1;soomla_equipped_red=1;soomla_balance_blue=1");
        // Pressing an owned blue skin moves "equipped" from red to blue. The choice carries over
        // to the menu preview and to the player sprite in the game.
        string[] shows = Shows(Run(Menu + "press Shop;wait 2;item blue;show;press Menu;wait 2;show;press Play;wait 2;show", data));
        Assert.Contains("Item(Clone) blue \"BLUE\" sprite blue owned equipped", shows[0]);
        Assert.Contains("Item(Clone) red \"RED\" sprite red owned\n", shows[0]);
        Assert.Contains("PlayerSkin sprite blue", shows[1]);
        Assert.Contains("Player sprite blue", shows[2]);
    }

    [Fact]
    public void NavigationBetweenScenes()
    {
        // A climb of 16 raises Quad1 to y 153; a restart puts it back at 17. In the game, back
        // returns to the menu. On the menu, the first back shows the exit toast and the next back
        // quits once. Exit on the menu also quits.
        string output = Run(Play + "show;" + Climb(16) + "hit;wait 1;show;press Restart;wait 2;show;" + Climb(2) + "back;wait 1;show;"
            + "press Shop;wait 2;show;press Menu;wait 2;press Play;wait 2;" + Climb(1) + "show;back;wait 2;back;show;back");
        string[] shows = Shows(output);
        Assert.StartsWith("Game", shows[0]);
        Assert.EndsWith(" y 153", Line(shows[1], "Quad1"));
        Assert.EndsWith(" y 17", Line(shows[2], "Quad1"));
        Assert.NotEqual(Line(shows[1], "Quad2"), Line(shows[2], "Quad2"));
        Assert.StartsWith("Menu", shows[3]);
        Assert.StartsWith("Shop", shows[4]);
        Assert.Contains("Score \"1\"", shows[5]);
        Assert.Contains("ExitToast \"Press back again to exit\"", shows[6]);
        Assert.Equal(1, Count(output, "Application.Quit"));
        Assert.Contains("Application.Quit", Run(Menu + "press Exit"));
    }

    [Fact]
    public void BackgroundRecyclesAsTheCameraClimbs()
    {
        // Quad1 starts at y 17 and Quad2 at 85, 68 apart. After climbing 16, Quad1 has moved to
        // 153 = 85 + 68, just above Quad2, which has not moved.
        string[] shows = Shows(Run(Play + "show;" + Climb(16) + "show"));
        Assert.EndsWith(" y 17", Line(shows[0], "Quad1"));
        string quad1 = Line(shows[1], "Quad1");
        string quad2 = Line(shows[1], "Quad2");
        Assert.EndsWith(" y 153", quad1);
        Assert.EndsWith(" y 85", quad2);
        Assert.Equal(quad2.Substring(25, 9), quad1.Substring(15, 9));
    }

    [Fact]
    public void PauseStopsTheClimbAndResumeGoesOn()
    {
        // Pausing sets timeScale to 0, so Mover2's x stays the same over 10 waits. After Resume,
        // timeScale is back to 1 and the mover's x changes again.
        string[] shows = Shows(Run(Play + Climb(1) + "press Pause;wait 1;show;wait 10;show;press Resume;wait 10;show"));
        Assert.Contains("state Pause, timeScale 0", shows[0]);
        Assert.Equal(X(shows[0], "Mover2"), X(shows[1], "Mover2"));
        Assert.Contains("state Alive, timeScale 1", shows[2]);
        Assert.NotEqual(X(shows[1], "Mover2"), X(shows[2], "Mover2"));
    }

    [Fact]
    public void ARestartKeepsWhatWasSaved()
    {
        string data = Data("soomla_balance_currency_muffin=250");
        // First run: smoke off, buy blue for 200 out of 250, press blue again to equip it, then
        // climb 2 for a record of 2 and 2 money. That leaves 52.
        Run(Menu + "press Smoke;press Shop;wait 2;item blue;item blue;press Menu;wait 2;press Play;wait 2;" + Climb(2) + "hit;wait 1", data);
        // Second run on the same data: it must start with the saved settings, the skin and 52
        // money. Climbing only 1 does not beat the record of 2.
        string[] shows = Shows(Run(Menu + "show;press Shop;wait 2;show;press Menu;wait 2;press Play;wait 2;" + Climb(1) + "hit;wait 1;show", data));
        Assert.Contains("\"SMOKE OFF\"", shows[0]);
        Assert.Contains("PlayerSkin sprite blue", shows[0]);
        Assert.Contains("Money \"52\"", shows[1]);
        Assert.Contains("Item(Clone) blue \"BLUE\" sprite blue owned equipped", shows[1]);
        Assert.DoesNotContain("NEW RECORD", shows[2]);
    }
}
