// Stand-in for the sign-in service behind Unity's Social API (UnityEngine.Social) and its
// platform (GooglePlayGames): a local user who signs in on the next frame; reports and screens
// are printed.
using System;

namespace UnityEngine
{
    public class LocalUser
    {
        public string userName = "";
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            Engine.StartCoroutine(null, SignIn(callback));
        }

        System.Collections.IEnumerator SignIn(Action<bool> callback)
        {
            yield return null;
            userName = Environment.GetEnvironmentVariable("USER") ?? "Player";
            authenticated = true;
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social.ReportScore " + score + " " + board);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public static void ShowAchievementsUI() { Console.WriteLine("Social.ShowAchievementsUI"); }

        public static void ShowLeaderboardUI() { Console.WriteLine("Social.ShowLeaderboardUI"); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void Activate() { Console.WriteLine("PlayGamesPlatform.Activate"); }

        public void SignOut()
        {
            UnityEngine.Social.localUser.authenticated = false;
            UnityEngine.Social.localUser.userName = "";
        }
    }
}
