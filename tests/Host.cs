using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the built example in a child process, as a player does, with its own GAME_DATA folder.
/// </summary>
static class Host
{
    /// <summary>
    /// A new data folder; prefs are "key=value" pairs split by ';'.
    /// </summary>
    public static string Data(string prefs = "")
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "PlayerPrefs.txt"), prefs.Split(';', StringSplitOptions.RemoveEmptyEntries));
        return dir;
    }

    /// <summary>
    /// Feeds the lines (split by ';') and returns what the game printed.
    /// </summary>
    public static string Run(string lines, string data = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["GAME_DATA"] = data ?? Data();
        using Process game = Process.Start(start);
        game.StandardInput.Write(lines.Replace(';', '\n') + "\n");
        game.StandardInput.Close();
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output;
    }

    public const string Menu = "wait 80;";
    public const string Play = "wait 80;press Play;wait 2;";

    /// <summary>
    /// The first jump, then a landing and a jump for each point.
    /// </summary>
    public static string Climb(int points)
    {
        return "tap;" + string.Concat(Enumerable.Repeat("land;tap;", points));
    }

    public static string[] Shows(string output)
    {
        return output.Split("scene ").Skip(1).ToArray();
    }

    public static float X(string show, string name)
    {
        return float.Parse(Regex.Match(show, name + @" sprite \w+ at \(([-\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Line(string show, string name)
    {
        return show.Split('\n').First(l => l.StartsWith(name + " "));
    }

    public static int Count(string output, string text)
    {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }
}
