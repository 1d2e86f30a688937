static public class GameConfig
{
    static public class GameStateManager
    {
        /// <summary>
        /// The state is Pause until something sets another one. Player.Start switches it to
        /// FirstJump.
        /// </summary>
        static GameStateManager()
        {
            currentGameState = GameState.Pause;
        }

        /// <summary>
        /// Value that indicates if the game is playing,
        /// in the welcome screen, or game over.
        /// </summary>
        static public GameState currentGameState { get; set; }

        /// <summary>
        /// Enumeration that represents the game play states.
        /// </summary>
        public enum GameState
        {
            /// <summary>
            /// When the user is in the welcome screen.
            /// </summary>
            Welcome,

            /// <summary>
            /// When the user is playing.
            /// </summary>
            Alive,

            /// <summary>
            /// When the user is dead.
            /// </summary>
            Dead,

			/// <summary>
			/// When the user pauses the game.
			/// </summary>
			Pause,

			/// <summary>
			/// When the user is in the Menu.
			/// </summary>
			Menu,

			/// <summary>
			/// When the user didn't do the initial jump.
			/// </summary>
			FirstJump
        }
    }

	/// <summary>
	/// PlayerPrefs keys. Renaming one leaves saved values unread. Readers treat a missing smoke or
	/// music key as on and a missing shadows key as off.
	/// </summary>
	public class ConfigStrings {
		public const string SmokeEnabled = "config_smoke_enabled";
		public const string ShadowsEnabled = "config_shadows_enabled";
		public const string EffectsEnabled = "config_effects";
		public const string MusicEnabled = "config_music";

		public const string JumpRecord = "jump_record";
		public const string Money = "money";
	}

	/// <summary>
	/// Ids passed to the social platform. Each must match an id registered there, or reporting that
	/// achievement has no target.
	/// </summary>
	public class Achievements {
		public const string FirstSteps = "YOUR_ACHIEVEMENT_ID_FIRST_STEPS";
		public const string GettinBetter = "YOUR_ACHIEVEMENT_ID_GETTIN_BETTER";
		public const string NotBad = "YOUR_ACHIEVEMENT_ID_NOT_BAD";
		public const string Watt = "YOUR_ACHIEVEMENT_ID_WATT";
		public const string AreYouCrazy = "YOUR_ACHIEVEMENT_ID_ARE_YOU_CRAZY";
		public const string GOD = "YOUR_ACHIEVEMENT_ID_GOD";
		public const string Cheater = "YOUR_ACHIEVEMENT_ID_CHEATER";
		public const string APennySavedIsAPennyEarned = "YOUR_ACHIEVEMENT_ID_A_PENNY_SAVED";
		public const string NoPainNoGain = "YOUR_ACHIEVEMENT_ID_NO_PAIN_NO_GAIN";
		public const string Mediocrity = "YOUR_ACHIEVEMENT_ID_MEDIOCRITY";
		public const string MoneySaver = "YOUR_ACHIEVEMENT_ID_MONEY_SAVER";
		public const string WellHeeled = "YOUR_ACHIEVEMENT_ID_WELL_HEELED";
		public const string Beginner = "YOUR_ACHIEVEMENT_ID_BEGINNER";
		public const string Apprentice = "YOUR_ACHIEVEMENT_ID_APPRENTICE";
		public const string Collector = "YOUR_ACHIEVEMENT_ID_COLLECTOR";
		public const string Hoarder = "YOUR_ACHIEVEMENT_ID_HOARDER";
		public const string HeroOfJumper = "YOUR_ACHIEVEMENT_ID_HERO_OF_JUMPER";
	}

	/// <summary>
	/// The leaderboard id follows the same rule: it must match the id registered on the social
	/// platform.
	/// </summary>
	public class LeaderBoards {
		public const string Score = "YOUR_LEADERBOARD_ID_SCORE";
	}
}
