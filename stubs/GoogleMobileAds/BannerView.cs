// Stand-in for the Google Mobile Ads banner: no ad is fetched or drawn; showing and hiding print
// "banner: shown" and "banner: hidden".
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Debug.Log("banner: shown");
        }

        public void Hide()
        {
            Debug.Log("banner: hidden");
        }
    }
}
