// Stand-in for the Google Mobile Ads SDK (ad service): a banner that has loaded prints when it is shown
// or hidden.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { TopLeft, TopRight }

    public class AdSize
    {
        public static readonly AdSize MediumRectangle = new AdSize { name = "MediumRectangle" };
        string name;

        public override string ToString() { return name; }
    }

    public class AdRequest { }

    public class BannerView
    {
        readonly string description;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            description = adSize + " banner at " + position;
        }

        public void LoadAd(AdRequest request) { loaded = true; }

        public void Show()
        {
            if (loaded) Debug.Log("Shown: " + description);
        }

        public void Hide()
        {
            if (loaded) Debug.Log("Hidden: " + description);
        }
    }
}
