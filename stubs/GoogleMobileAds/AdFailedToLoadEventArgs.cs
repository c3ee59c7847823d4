// Stand-in for the Google Mobile Ads load-failure event arguments; the stand-in never fails to load.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
