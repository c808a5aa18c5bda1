using GoogleMobileAds.Api;
using UnityEngine;

public enum BigBannerPosition { Left, Right }

/// <summary>
/// The medium-rectangle banner beside the pause and result dialogs. Instance makes the object on first use
/// and keeps it across loads, so any scene's Awake can reach it.
/// </summary>
public class AdmobBigBannerAd : MonoBehaviour
{
    private static AdmobBigBannerAd instance;
    public string adUnitId;
    private BannerView bannerView;
    private BigBannerPosition bannerPosition;

    public static AdmobBigBannerAd Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AdmobBigBannerAd").AddComponent<AdmobBigBannerAd>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public void showBigBanner(BigBannerPosition position)
    {
        if (bannerView == null || bannerPosition != position)
        {
            hideBigBanner();
            bannerPosition = position;
            bannerView = new BannerView(adUnitId, AdSize.MediumRectangle, position == BigBannerPosition.Left ? AdPosition.TopLeft : AdPosition.TopRight);
            bannerView.LoadAd(new AdRequest());
        }
        bannerView.Show();
    }

    public void hideBigBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
}
