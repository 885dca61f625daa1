// Stand-in for the Chartboost ad SDK: ads cached at a location are ready, a ready ad is shown, and a
// ready rewarded video plays to its end; everything is recorded in Log.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;

        CBLocation(string name) { this.name = name; }

        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation GameOver = new CBLocation("Game Over");

        public override string ToString() { return name; }
    }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        public static readonly List<string> Log = new List<string>();
        public static readonly HashSet<string> Ready = new HashSet<string>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

        public static void cacheInterstitial(CBLocation location) { Ready.Add("interstitial " + location); }
        public static void cacheRewardedVideo(CBLocation location) { Ready.Add("rewarded video " + location); }

        public static void showInterstitial(CBLocation location)
        {
            if (Ready.Remove("interstitial " + location)) Log.Add("interstitial shown " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (Ready.Remove("rewarded video " + location))
            {
                Log.Add("rewarded video watched " + location);
                if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
            }
            else
            {
                Log.Add("rewarded video failed to load " + location);
                if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
            }
        }
    }
}
