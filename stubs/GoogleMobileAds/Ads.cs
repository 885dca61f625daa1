// Stand-in for Google Mobile Ads: banners shown and hidden, interstitials loaded at once and shown;
// which banners are visible is kept in Visible, and everything is recorded in Log.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        public static readonly List<string> Log = new List<string>();
        public static readonly HashSet<string> Visible = new HashSet<string>();
        readonly string unit;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId; }

        public void LoadAd(AdRequest request) { }
        public void Show() { if (Visible.Add(unit)) Log.Add("banner shown " + unit); }
        public void Hide() { if (Visible.Remove(unit)) Log.Add("banner hidden " + unit); }

        public void Destroy()
        {
            Visible.Remove(unit);
            Log.Add("banner destroyed " + unit);
        }
    }

    public class InterstitialAd
    {
        public static readonly List<string> Log = new List<string>();
        readonly string unit;
        bool loaded;

        public event EventHandler<EventArgs> AdLoaded;

        public InterstitialAd(string adUnitId) { unit = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public void Show() { if (loaded) Log.Add("interstitial shown " + unit); }
        public void Destroy() { Log.Add("interstitial destroyed " + unit); }
    }
}
