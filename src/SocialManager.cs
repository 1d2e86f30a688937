using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// A plain C# singleton over the social platform: sign-in, achievements, leaderboard and sharing.
/// </summary>
public class SocialManager
{
    private static SocialManager sInstance = new SocialManager();

    public static SocialManager instance
    {
        get { return sInstance; }
    }

    public bool authenticating;
    public bool authenticated;
    public bool isProcessing;

    // Reached achievements wait here until FlushAchievements reports them.
    private List<string> pendingAchievements = new List<string>();

    private static readonly int[] scoreThresholds = { 1, 10, 25, 50, 100, 200, 500 };
    private static readonly string[] scoreAchievements = {
        GameConfig.Achievements.FirstSteps, GameConfig.Achievements.GettinBetter, GameConfig.Achievements.NotBad,
        GameConfig.Achievements.Watt, GameConfig.Achievements.AreYouCrazy, GameConfig.Achievements.GOD,
        GameConfig.Achievements.Cheater };

    private static readonly int[] moneyThresholds = { 100, 500, 1000, 2500, 5000 };
    private static readonly string[] moneyAchievements = {
        GameConfig.Achievements.APennySavedIsAPennyEarned, GameConfig.Achievements.NoPainNoGain,
        GameConfig.Achievements.Mediocrity, GameConfig.Achievements.MoneySaver, GameConfig.Achievements.WellHeeled };

    private static readonly int[] skinThresholds = { 1, 5, 10, 15, 22 };
    private static readonly string[] skinAchievements = {
        GameConfig.Achievements.Beginner, GameConfig.Achievements.Apprentice, GameConfig.Achievements.Collector,
        GameConfig.Achievements.Hoarder, GameConfig.Achievements.HeroOfJumper };

    private SocialManager()
    {
        PlayGamesPlatform.Activate();
    }

    public void Authenticate()
    {
        authenticating = true;
        Social.localUser.Authenticate((bool success) =>
        {
            authenticating = false;
            authenticated = success;
        });
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        authenticated = false;
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ReportScore(int score)
    {
        if (authenticated)
        {
            Social.ReportScore(score, GameConfig.LeaderBoards.Score, (bool success) => { });
        }
    }

    public void CheckScoreAchievements(int score)
    {
        Queue(score, scoreThresholds, scoreAchievements);
    }

    public void CheckMoneyAchievements(int money)
    {
        Queue(money, moneyThresholds, moneyAchievements);
    }

    public void CheckSkinAchievements(int skins)
    {
        Queue(skins, skinThresholds, skinAchievements);
    }

    private void Queue(int value, int[] thresholds, string[] achievements)
    {
        for (int i = 0; i < thresholds.Length; i++)
        {
            if (value >= thresholds[i] && !pendingAchievements.Contains(achievements[i]))
            {
                pendingAchievements.Add(achievements[i]);
            }
        }
    }

    /// <summary>
    /// Reports the queue when signed in; the queue is emptied either way.
    /// </summary>
    public void FlushAchievements()
    {
        if (authenticated)
        {
            foreach (string achievement in pendingAchievements)
            {
                Social.ReportProgress(achievement, 100.0, (bool success) => { });
            }
        }
        pendingAchievements.Clear();
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // Wait for the frame to be drawn before capturing it.
        yield return null;

        string path = Path.Combine(Application.persistentDataPath, "screenshot.png");
        ScreenCapture.CaptureScreenshot(path);
        yield return null;

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),
            "My best score is " + Score.instance.GetHighscore() + "!");
        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

        isProcessing = false;
    }
}
