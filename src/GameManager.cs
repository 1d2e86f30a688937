/*
 * A singleton created when first touched holds the music setting and switches time scale and game
 * state together.
 */
using UnityEngine;

public class GameManager
{
    /// <summary>
    /// delta is read once, at static initialization.
    /// </summary>
    private GameManager() { delta = Time.deltaTime; }

    private static GameManager sInstance = new GameManager();

    public static GameManager instance
    {
        get { return sInstance; }
    }

	public float delta;

	public bool musicEnabled = true;

	public void LoadSettings () {
		// Shadows stored as 1 selects quality level 2; anything else, including a missing key,
		// selects level 0.
		QualitySettings.SetQualityLevel (PlayerPrefs.GetInt(GameConfig.ConfigStrings.ShadowsEnabled) == 1 ? 2 : 0);

		// Music counts as on when the key has never been saved.
		this.musicEnabled = PlayerPrefs.GetInt (GameConfig.ConfigStrings.MusicEnabled, 1) == 1;
	}

	public void ResumeGame () {
		Time.timeScale = 1;
		GameConfig.GameStateManager.currentGameState = GameConfig.GameStateManager.GameState.Alive;
	}

	public void PauseGame () {
		Time.timeScale = 0;
		GameConfig.GameStateManager.currentGameState = GameConfig.GameStateManager.GameState.Pause;
	}
}
