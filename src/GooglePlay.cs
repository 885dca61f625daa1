using GooglePlayGames;

/// <summary>
/// The game's calls to Google Play Games: achievements and the leaderboard Constants.LEADERBOARD_ID.
/// </summary>
public static class GooglePlay {
	public static void UnlockAchievement(string id) {
		PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) => { });
	}

	public static void IncrementAchievement(string id, int steps) {
		PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => { });
	}

	public static void PostToLeaderboard(long score) {
		PlayGamesPlatform.Instance.ReportScore(score, Constants.LEADERBOARD_ID, (bool success) => { });
	}

	public static void ShowLeaderboard() {
		PlayGamesPlatform.Instance.ShowLeaderboardUI(Constants.LEADERBOARD_ID);
	}
}
