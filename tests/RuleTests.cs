using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>
/// The rules that the scenarios rest on. In-process tests each set up the state they read.
/// </summary>
public class RuleTests
{
    static string Capture(Action act)
    {
        Environment.SetEnvironmentVariable("GAME_DATA", Data());
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void SpeedClimbsToThreeThenFallsFourStepsAndRisesFive()
    {
        string output = Run(Play + "tap;" + string.Concat(Enumerable.Repeat("land;tap;show;", 33)));
        float[] speed = Shows(output).Select(s => float.Parse(s.Split("timeScale ")[1].Split(',')[0], CultureInfo.InvariantCulture)).ToArray();
        for (int score = 1; score <= 33; score++)
        {
            float now = speed[score - 1], before = score > 1 ? speed[score - 2] : 1;
            Assert.InRange(now, 1, 3);
            if (score <= 23) Assert.Equal(Math.Max(1, 1 + 0.1 * (score - 3)), now, 3);
            else if (score <= 27 || score == 33) Assert.True(now < before || now == 1);
            else Assert.True(now > before || now == 3);
        }
    }

    [Fact]
    public void BackInTheMenuQuitsOnlyWithinTwoSeconds()
    {
        string output = Run("wait 120;back;show;wait 110;back;show;back;show");
        string[] shows = Shows(output);
        Assert.Contains("ExitToast \"Press back again to exit\"", shows[0]);
        Assert.Contains("ExitToast", shows[1]);
        Assert.Equal(2, shows.Length);
        Assert.Equal(1, Count(output, "Application.Quit"));
    }

    [Fact]
    public void ScoreKeepsTheOldRecordUntilReset()
    {
        Capture(() =>
        {
            Score score = Score.instance;
            score.Reset();
            int record = score.GetHighscore();
            for (int i = 0; i <= record; i++) score.IncreaseScore();
            Assert.True(score.IsNewRecord());
            Assert.Equal(record + 1, PlayerPrefs.GetInt("jump_record"));
            Assert.True(score.IsNewRecord());
            score.Reset();
            Assert.Equal(record + 1, score.GetHighscore());
            Assert.False(score.IsNewRecord());
        });
    }

    [Fact]
    public void BackgroundResetWinsAndOneQuadMovesPerStep()
    {
        Capture(() =>
        {
            Engine.AddScene("Empty", () => { });
            UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
            Engine.Frame();
            new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 300, 0);
            BackgroundManager background = new GameObject("Background").AddComponent<BackgroundManager>();
            background.quad1 = new GameObject("Quad1");
            background.quad2 = new GameObject("Quad2");
            background.quad1.AddComponent<MeshRenderer>();
            background.quad2.AddComponent<MeshRenderer>();
            background.ResetBackgroundPosition();
            Engine.Frame();
            Assert.Equal(153, background.quad1.transform.position.y);
            Assert.Equal(85, background.quad2.transform.position.y);
            background.reset = true;
            Engine.Frame();
            Assert.Equal(17, background.quad1.transform.position.y);
            Assert.Equal(85, background.quad2.transform.position.y);
        });
    }

    [Fact]
    public void MoverShowsTheNextAboveReArmedAndMovingAndStops()
    {
        Capture(() =>
        {
            var movers = new RectangleMover[2];
            for (int i = 0; i < 2; i++)
            {
                movers[i] = new GameObject("Mover").AddComponent<RectangleMover>();
                movers[i].rectangleParent = new GameObject("Rectangle").AddComponent<Rectangle>();
                movers[i].rectangleChild = new GameObject("Block").AddComponent<Rectangle>();
                movers[i].rectangleParent.isJumpAvailable = movers[i].rectangleChild.isJumpAvailable = false;
            }
            movers[0].next = movers[1].gameObject;
            movers[1].StopMoving();
            movers[1].gameObject.SetActive(false);
            Assert.Same(movers[1].gameObject, movers[0].ShowNext());
            Assert.Equal(movers[0].spacing, movers[1].transform.position.y);
            Assert.True(movers[1].rectangleParent.isJumpAvailable && movers[1].rectangleChild.isJumpAvailable);
            Assert.True(movers[1].gameObject.activeSelf);
            movers[0].StopMoving();
            Engine.Frame();
            Assert.Equal(0, movers[0].transform.position.x);
            Assert.NotEqual(0, movers[1].transform.position.x);
        });
    }

    [Fact]
    public void ShopMarketPurchaseOfNoAdsHidesTheBannerOnce()
    {
        string output = Capture(() =>
        {
            PlayerPrefs.DeleteAll();
            Program.Setup();
            UnityEngine.SceneManagement.SceneManager.LoadScene("Shop");
            Engine.Frame();
            Engine.Frame();
            Billing.Pays = true;
            try
            {
                Program.Do("item no_ads");
                Program.Do("item no_ads");
            }
            finally
            {
                Billing.Pays = false;
            }
            Program.Do("show");
        });
        Assert.Equal(1, Count(output, "Billing no_ads $8.40 paid"));
        Assert.Contains("HZBannerAd.Hide", output);
        Assert.Contains("HZBannerAd.Destroy", output);
        Assert.Contains("Item(Clone) no_ads \"NO ADS\" sprite no_ads owned", output);
    }

    [Fact]
    public void AchievementsQueueAtThresholdsAndFlushOnlyWhenSignedIn()
    {
        SocialManager social = SocialManager.instance;
        string signedOut = Capture(() =>
        {
            social.SignOut();
            social.CheckScoreAchievements(10);
            social.FlushAchievements();
            social.Authenticate();
            Engine.Frame();
            social.FlushAchievements();
        });
        Assert.True(social.authenticated);
        Assert.DoesNotContain("ReportProgress", signedOut);

        string reported = Capture(() =>
        {
            social.CheckScoreAchievements(25);
            social.CheckMoneyAchievements(499);
            social.CheckSkinAchievements(22);
            social.FlushAchievements();
        });
        string[] ids = reported.Split('\n').Where(l => l.StartsWith("Social.ReportProgress")).Select(l => l.Split(' ')[1]).ToArray();
        Assert.Equal(new[] { "FIRST_STEPS", "GETTIN_BETTER", "NOT_BAD", "A_PENNY_SAVED", "BEGINNER", "APPRENTICE", "COLLECTOR", "HOARDER", "HERO_OF_JUMPER" },
            ids.Select(id => id.Replace("YOUR_ACHIEVEMENT_ID_", "")));
    }
}
