/*
 * Lists the ad sources the game can pick from: an AdMob interstitial or a Unity Ads video.
 */
using UnityEngine;

public enum AdType
{
    AdmobInterstitial, UnityAdsVideo
}
