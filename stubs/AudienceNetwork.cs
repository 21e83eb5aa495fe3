// Stand-in for the Audience Network ad SDK (not served by any registry): it shows no ad. LoadAd
// reports a load at once; Show reports the impression, then (rewarded video) success, then close;
// IsValid holds from the load until Dispose.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        bool valid;
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, InterstitialAdDidClose, interstitialAdActivityDestroyed;
        public Action<string> InterstitialAdDidFailWithError;

        /// <summary>
        /// placementId is not kept, so nothing is requested for that placement; the SDK loads its
        /// ad for the placement it is given.
        /// </summary>
        public InterstitialAd(string placementId) { }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            valid = true;
            InterstitialAdDidLoad?.Invoke();
        }

        public bool IsValid() => valid;

        public bool Show()
        {
            InterstitialAdWillLogImpression?.Invoke();
            InterstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() => valid = false;
    }

    public class RewardData
    {
        public string UserId, Currency;
    }

    public class RewardedVideoAd
    {
        bool valid;
        public Action RewardedVideoAdDidLoad, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick, RewardedVideoAdDidSucceed,
            RewardedVideoAdDidFail, RewardedVideoAdDidClose, RewardedVideoAdActivityDestroyed;
        public Action<string> RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId) { }

        public RewardedVideoAd(string placementId, RewardData rewardData) { }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            valid = true;
            RewardedVideoAdDidLoad?.Invoke();
        }

        public bool IsValid() => valid;

        public bool Show()
        {
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdDidSucceed?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() => valid = false;
    }

    public class NativeAd
    {
        bool valid;
        public Action NativeAdDidLoad, NativeAdDidDownloadMedia, NativeAdWillLogImpression, NativeAdDidClick;
        public Action<string> NativeAdDidFailWithError;
        /// <summary>
        /// These texts are fixed here; with the SDK these fields are filled in from the loaded ad.
        /// </summary>
        public string AdvertiserName = "Stand-in advertiser";
        public string SocialContext = "Stand-in ad: no network";
        public string Body = "This is a stand-in ad; no ad is shown.";
        public string SponsoredTranslation = "Sponsored (stand-in)";
        public string CallToAction = "Stand-in action";

        public NativeAd(string placementId) { }

        public static implicit operator bool(NativeAd ad) => ad != null;

        public void RegisterGameObject(GameObject gameObject) { }

        public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform callToActionButton, RectTransform iconImage, Camera camera) { }

        public void LoadAd()
        {
            valid = true;
            NativeAdDidLoad?.Invoke();
        }

        public bool IsValid() => valid;

        public void Dispose() => valid = false;
    }

    public class AdChoices : MonoBehaviour
    {
        public void SetAd(NativeAd nativeAd) { }
    }
}
