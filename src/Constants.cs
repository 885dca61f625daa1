/*
 * Shared settings read across the game: ad switches and frequency, service identifiers,
 * achievement thresholds and splash logo names.
 */
using UnityEngine;

public static class Constants {
	public static readonly bool USE_ADS = true;
	/// <summary>
	/// Game shows a game-over ad when NumRetries is 1 and whenever it is a positive multiple of
	/// this; with 3, that is rounds 1, 3, 6, 9 and so on.
	/// </summary>
	public static readonly int GAME_OVER_AD_INTERVAL = 3;

	public static readonly string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	// ACHIEVEMENTS
	public static readonly string ACHIEVEMENT_ROOKIE = "YOUR_ACHIEVEMENT_ROOKIE_ID";
	/// <summary>
	/// Night thresholds are compared with == against the nights completed in Game.UpdateDayCycle.
	/// </summary>
	public static readonly int ACHIEVEMENT_ROOKIE_NIGHTS = 1;

	public static readonly string ACHIEVEMENT_SURVIVOR = "YOUR_ACHIEVEMENT_SURVIVOR_ID";
	public static readonly int ACHIEVEMENT_SURVIVOR_NIGHTS = 3;

	public static readonly string ACHIEVEMENT_KING_OF_THE_HILL = "YOUR_ACHIEVEMENT_KING_OF_THE_HILL_ID";
	public static readonly int ACHIEVEMENT_KING_OF_THE_HILL_NIGHTS = 10;

	public static readonly string ACHIEVEMENT_ARMAGEDDON = "YOUR_ACHIEVEMENT_ARMAGEDDON_ID";
	/// <summary>
	/// Counts the enemies killed by a single smart bomb, not the kills across a round.
	/// </summary>
	public static readonly int ACHIEVEMENT_ARMAGEDDON_KILLS = 25;

	public static readonly string ACHIEVEMENT_WHERES_THE_CHALLENGE = "YOUR_ACHIEVEMENT_WHERES_THE_CHALLENGE_ID";
	public static readonly int ACHIEVEMENT_WHERES_THE_CHALLENGE_NIGHTS = 5;

	public static readonly string ACHIEVEMENT_REAPER = "YOUR_ACHIEVEMENT_REAPER_ID";

	public static readonly string ACHIEVEMENT_COLLECTOR = "YOUR_ACHIEVEMENT_COLLECTOR_ID";

	public static readonly string BANNER_INTERSTITIAL_GAME_OVER = "YOUR_ADMOB_GAME_OVER_INTERSTITIAL_UNIT_ID";
	public static readonly string BANNER_MENU = "YOUR_ADMOB_MENU_BANNER_UNIT_ID";
	public static readonly string BANNER_COUNTDOWN = "YOUR_ADMOB_COUNTDOWN_BANNER_UNIT_ID";

	public static readonly string UNITY_ANALYTICS_ID = "YOUR_UNITY_ANALYTICS_PROJECT_ID";

	/// <summary>
	/// readonly fixes only the array reference; its elements can still be reassigned.
	/// </summary>
	public static readonly string[] SPLASH_LOGOS = { "developer_logo", "game_logo" };
}
