// Plain stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad server; a shown ad is printed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// Marks the ad loaded at once here, while the real plug-in loads asynchronously over the
        /// network.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Console.WriteLine("ad: interstitial shown"); }
        public void Destroy() { loaded = false; Console.WriteLine("ad: interstitial destroyed"); }
    }

    public enum AdSize { SmartBanner }
    public enum AdPosition { Bottom }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void Hide() { Console.WriteLine("ad: banner hidden"); }
    }
}
