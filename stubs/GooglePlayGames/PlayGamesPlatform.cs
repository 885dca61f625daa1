// Stand-in for the Google Play Games plugin: the platform records achievements unlocked, increments
// summed, scores posted and the board shown in Log; the BasicApi and OurUtils parts that the plugin's
// own files use.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public readonly List<string> Log = new List<string>();
        public readonly Dictionary<string, int> Steps = new Dictionary<string, int>();

        // Unlocking an unlocked achievement changes nothing, and is not recorded again.
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !Log.Contains("unlocked " + achievementID)) Log.Add("unlocked " + achievementID);
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            int total;
            Steps.TryGetValue(achievementID, out total);
            Steps[achievementID] = total + steps;
            Log.Add("incremented " + achievementID + " by " + steps + " to " + (total + steps));
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Log.Add("score " + score + " posted to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId) { Log.Add("board shown " + leaderboardId); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener { }

    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null) throw new ArgumentNullException();
            return value;
        }
    }
}
