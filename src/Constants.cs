/// <summary>
/// The game's shared state: round flags and counters that outlive scene loads, and the PlayerPrefs
/// keys.
/// </summary>
public static class Constants
{
	public static bool GamePaused, GameFailed, timeUp, GameCompleted;
	public static int killCounter, totalEnemies, level, selectedRobots;
	public static string levelMode;
	public const string adShow = "adShow", bestScoreSurvivalMode = "bestScoreSurvivalMode", totalCoins = "totalCoins", LastLevelUnLock = "LastLevelUnLock";
	public const string Tank0 = "Tank0", Tank1 = "Tank1", Tank2 = "Tank2", Tank3 = "Tank3", Tank4 = "Tank4";
}
