/*
 * A single shared instance holds the current run's score and the best score saved in PlayerPrefs.
 * The best score is read when the instance is created and again on every Reset.
 */
using UnityEngine;

public class Score
{
    private static Score sInstance = new Score();
    private int score;
    private int highscore;

    private Score()
    {
        LoadData();
    }

    private void LoadData()
    {
        highscore = PlayerPrefs.GetInt(GameConfig.ConfigStrings.JumpRecord, 0);
    }

    public static Score instance
    {
        get { return sInstance; }
    }

    public void Reset()
    {
        score = 0;
        LoadData();
    }

    public int IncreaseScore()
    {
        return ++score;
    }

    public int GetScore()
    {
        return score;
    }

    public int GetHighscore()
    {
        return highscore;
    }

    public bool IsNewRecord()
    {
        // Only a strictly higher score is saved. The cached highscore keeps its old value until
        // the next Reset reloads it.
        bool isNewRecord = GetHighscore() < score;
        if(isNewRecord)
        {
            PlayerPrefs.SetInt(GameConfig.ConfigStrings.JumpRecord, score);
        }
        return isNewRecord;
    }
}
