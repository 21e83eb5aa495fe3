/*
 * Loads and shows one Audience Network interstitial at a time. RequestInterstitial disposes any
 * earlier ad object, builds a new one and wires its callbacks. The load callback sets isLoaded,
 * and the close callback disposes the ad. ShowInterstitial presents the ad only while isLoaded is
 * true and then clears it, so each successful load allows at most one show. OnDestroy disposes
 * whatever ad object is still held.
 */
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

public class FBInterstitialAd : MonoBehaviour
{
    private InterstitialAd interstitialAd;

    [HideInInspector]
    public bool isLoaded;
    /// <summary>
    /// Set when the close callback fires and reset on each load, so the activity-destroyed callback
    /// can tell a normal close from the activity ending without one.
    /// </summary>
    private bool didClose;

    /// <summary>
    /// Each call disposes the previous ad object and builds a new one.
    /// </summary>
    public void RequestInterstitial(string addUnitId)
    {

        Debug.Log("FB Loading interstitial ad...");

        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        interstitialAd = new InterstitialAd(addUnitId);
        // Registers this GameObject with the new ad before the callbacks are assigned and the load
        // starts.
        interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            Debug.Log("FB Interstitial ad loaded.");
            // This is the only place isLoaded becomes true, and ShowInterstitial depends on it; a
            // failed load leaves it unchanged.
            isLoaded = true;
            didClose = false;

            var isAdValid = interstitialAd.IsValid() ? "valid" : "invalid";
            Debug.Log("FB Ad loaded and is " + isAdValid + ". Click show to present!");
        };


        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("FB Interstitial ad failed to load with error: " + error);

            Debug.Log("FB Interstitial ad failed to load. Check console for details.");
        };

        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("FB Interstitial ad logged impression.");
        };

        interstitialAd.InterstitialAdDidClick = delegate ()
        {
            Debug.Log("FB Interstitial ad clicked.");
        };

        interstitialAd.InterstitialAdDidClose = delegate ()
        {
            Debug.Log("FB Interstitial ad did close.");
            // The flag is set before the ad is disposed, so the activity-destroyed callback that
            // follows sees a normal close and does not log.
            didClose = true;

            if (interstitialAd != null)
            {
                interstitialAd.Dispose();
            }
        };


        interstitialAd.interstitialAdActivityDestroyed = delegate ()
        {
            if (!didClose)
            {
                Debug.Log("FB Interstitial activity destroyed without being closed first.");
                Debug.Log("FB Game should resume.");
            }
        };

        // Initiate the request to load the ad.
        interstitialAd.LoadAd();
    }

    // Show the loaded ad
    public bool ShowInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            // Clearing the flag after showing makes a second call return false until another
            // request finishes loading.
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
        // Dispose of interstitial ad when the scene is destroyed
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        Debug.Log("FB InterstitialAdTest was destroyed!");
    }

}
