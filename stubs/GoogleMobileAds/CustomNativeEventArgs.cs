// Stand-in for the Google Mobile Ads custom native ad event arguments; no native ad is ever loaded.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
