using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

/// <summary>
/// Wraps one Audience Network rewarded video; the reward is granted through ZalrefenSdk when the ad
/// closes.
/// </summary>
public class FBRewardedVideoAd : MonoBehaviour
{
    private RewardedVideoAd rewardedVideoAd;
    public bool isLoaded;
    private bool didClose;

    public void RequestRewardedVideo(string adUnitID)
    {
        Debug.Log("FB Loading rewardedVideo ad...");

        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
        rewardedVideoAd = new RewardedVideoAd(adUnitID);

        // The parameters in RewardData are not guaranteed to be returned if the ads come
        // from video service. Only enable this feature if you are using Audience Network Server Side Reward
        // setting in their management tool

        RewardData rewardData = new RewardData
        {
            UserId = "USER_ID",
            Currency = "REWARD_ID",
        };

        // This second instance, built with reward data, is never registered, loaded or shown, so it
        // is disposed at once.
        RewardedVideoAd audienceNetworkRewardedVideoAd =
            new RewardedVideoAd(adUnitID, rewardData);
        audienceNetworkRewardedVideoAd.Dispose();

        rewardedVideoAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
        {
            Debug.Log("FB RewardedVideo ad loaded.");
            // The only place isLoaded becomes true, so ShowRewardedVideo returns false until a
            // load succeeds.
            isLoaded = true;
            didClose = false;
            var isAdValid = rewardedVideoAd.IsValid() ? "valid" : "invalid";
            Debug.Log("FB Ad loaded and is " + isAdValid + ". Click show to present!");
        };

        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
            Debug.Log("FB RewardedVideo ad failed to load with error: " + error);
            Debug.Log("FB RewardedVideo ad failed to load. Check console for details.");
        };

        rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate ()
        {
            Debug.Log("FB RewardedVideo ad logged impression.");
        };

        rewardedVideoAd.RewardedVideoAdDidClick = delegate ()
        {
            Debug.Log("FB RewardedVideo ad clicked.");
        };
        
        // For S2S validation you can get a callback
        rewardedVideoAd.RewardedVideoAdDidSucceed = delegate ()
        {
            Debug.Log("FB Rewarded video ad validated by server");
            Debug.Log("FB giving reward to user");
        };

        rewardedVideoAd.RewardedVideoAdDidFail = delegate ()
        {
            Debug.Log("FB Rewarded video ad not validated, or no response from server");
            Debug.Log("FB no reward for user. because video failed");
        };

        rewardedVideoAd.RewardedVideoAdDidClose = delegate ()
        {
            Debug.Log("FB Rewarded video ad did close.");
            // The reward is granted on every close, whether or not the server validated the view
            // or the user watched it all.
            Debug.Log("FB giving reward on ad close");
            ZalrefenSdk.Instance.rewardedCompletedSuccessfulyGiveReward();
            // Lets the activity-destroyed callback skip its message after a normal close.
            didClose = true;
            if (rewardedVideoAd != null)
            {
                rewardedVideoAd.Dispose();
            }
        };

        rewardedVideoAd.RewardedVideoAdActivityDestroyed = delegate ()
        {
            // The rewardedVideoAd.RewardedVideoAdDidClose will fire before this callback in normal flow
            // This callback can also fire if the video activity gets killed (e.g. due to backgrounding)
            if (!didClose)
            {
                Debug.Log("FB Rewarded video activity destroyed without being closed first.");
                Debug.Log("FB Game should resume. User should not get a reward.");
            }
        };

        // Initiate the request to load the ad.
        rewardedVideoAd.LoadAd();
    }


    // Show the loaded ad
    public bool ShowRewardedVideo()
    {
        if (isLoaded)
        {
            rewardedVideoAd.Show();
            // Cleared so a shown ad cannot be replayed; RequestRewardedVideo must be called again.
            isLoaded = false;
            return true;
        }
        else
        {
            Debug.Log("FB Ad not loaded. Click load to request an ad.");
            return false;
        }
    }

    private void OnDestroy()
    {
        // Dispose of rewarded video ad when the scene is destroyed
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }

        Debug.Log("FB RewardedVideoAdTest was destroyed!");
    }

}
