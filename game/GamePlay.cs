/// <summary>
/// Play Games calls of the game.
/// </summary>
public class GamePlay {
    /// pushes the score to the leaderboard the level menu shows, when signed in
    public static void UPDATE_LEADERBOARD(AndroidPlugin androidPlugin) {
        if(androidPlugin.isSignedIn()) {
            androidPlugin.submitScore("LEADERBOARD_ID_PLACEHOLDER",Global.score);
        }
    }
}
