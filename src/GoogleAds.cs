using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// The game's calls to Google Mobile Ads: one banner per unit id, shown and hidden, and interstitials
/// shown once loaded. Nothing happens while Constants.USE_ADS is false.
/// </summary>
public static class GoogleAds {
	private static Dictionary<string, BannerView> banners = new Dictionary<string, BannerView>();
	private static List<InterstitialAd> interstitials = new List<InterstitialAd>();

	public static void ShowBanner(string unitId) {
		if (!Constants.USE_ADS)
			return;

		BannerView banner;
		if (!banners.TryGetValue(unitId, out banner)) {
			banner = new BannerView(unitId, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest.Builder().Build());
			banners.Add(unitId, banner);
		}
		banner.Show();
	}

	public static void HideBanner(string unitId) {
		BannerView banner;
		if (banners.TryGetValue(unitId, out banner))
			banner.Hide();
	}

	public static void CreateInterstitial(string unitId) {
		if (!Constants.USE_ADS)
			return;

		InterstitialAd interstitial = new InterstitialAd(unitId);
		interstitial.AdLoaded += (sender, args) => { interstitial.Show(); };
		interstitial.LoadAd(new AdRequest.Builder().Build());
		interstitials.Add(interstitial);
	}

	public static void DestroyAllAds() {
		foreach (BannerView banner in banners.Values)
			banner.Destroy();
		foreach (InterstitialAd interstitial in interstitials)
			interstitial.Destroy();

		banners.Clear();
		interstitials.Clear();
	}
}
