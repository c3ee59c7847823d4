using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The banner ad, shown on the menu and hidden in play.
/// </summary>
public class ManagerAds : MonoBehaviour
{
    public static ManagerAds Ins;

    public string bannerId;
    private BannerView bannerView;

    void Awake()
    {
        Ins = this;
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
}
