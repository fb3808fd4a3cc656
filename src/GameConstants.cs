
/// <summary>
/// Values the scenes hand on to each other while the game runs.
/// </summary>
public class GameConstants {

	// The scene LoadingScript loads next.
	public static string sceneToLoad;
	// Set by a level, so the main menu offers the rate-us dialog on return.
	public static bool wasInGamePlay;
	public static int AdShowTime;
}
