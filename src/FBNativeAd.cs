using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

/// <summary>
/// Fills a UI panel with a native ad; the panel stays hidden until an ad has loaded.
/// </summary>
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class FBNativeAd : MonoBehaviour
{

    private NativeAd nativeAd;
    public GameObject pannel;

    [Header("Text:")]
    public Text advertiserName;
    public Text socialContext;
    public Text body;
    public Text sponsored;

    [Header("Images:")]
    public GameObject mediaView;
    public GameObject iconImage;

    [Header("Buttons:")]
    public Button callToActionButton;

    [Header("Ad Choices:")]
    public AdChoices adChoices;

    // For TEST it you can change to your Id:
    public string nativeAdId = "YOUR_PLACEMENT_ID";


    private void Awake()
    {

        Log("FB Native ad ready to load.");
        // Hidden first so an empty ad layout is never visible if loading fails or is slow.
        pannel.SetActive(false);


        // A load failure here is logged and reported to Crashlytics instead of stopping Awake.
        try
        {
            LoadAd();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex, this);
            Fabric.Crashlytics.Crashlytics.RecordCustomException("FB Native LoadAd() ", "at FBNativeAd.cs", ex.ToString());
        }

    }

    // When the object that is going to load and/or show the ad is destroyed, dispose the ad.
    private void OnDestroy()
    {
        // Uses the Unity object truth test rather than a plain null check.
        if (nativeAd)
        {
            nativeAd.Dispose();
        }
        Debug.Log("FB NativeAdTest was destroyed!");
    }

    public void LoadAd()
    {

        // Disposes any earlier ad so that calling LoadAd again replaces it.
        if (nativeAd != null)
        {
            nativeAd.Dispose();
        }

        // Create the native ad.
        nativeAd = new NativeAd(nativeAdId);

        // Register GameObject that should receive native ad event callbacks.
        nativeAd.RegisterGameObject(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        nativeAd.NativeAdDidLoad = delegate ()
        {

            // Inform the native ad system what views will be used to represent the native ad click events and associated media.
            nativeAd.RegisterGameObjectsForInteraction(mediaView.transform as RectTransform, callToActionButton.transform as RectTransform, iconImage.transform as RectTransform, null);

            pannel.SetActive(true);
            var isAdValid = nativeAd.IsValid() ? "valid" : "invalid";
            Log("FB Native ad loaded and is " + isAdValid + ".");

            adChoices.SetAd(nativeAd);

            advertiserName.text = nativeAd.AdvertiserName;
            socialContext.text = nativeAd.SocialContext;
            body.text = nativeAd.Body;
            sponsored.text = nativeAd.SponsoredTranslation;

            // Expects a Text component under the call-to-action button for the label.
            callToActionButton.GetComponentInChildren<Text>().text = nativeAd.CallToAction;
        };

        nativeAd.NativeAdDidDownloadMedia = delegate ()
        {
            Log("FB Native ad media downloaded");
        };


        nativeAd.NativeAdDidFailWithError = delegate (string error)
        {
            Log("FB Native ad failed to load with error: " + error);
        };

        nativeAd.NativeAdWillLogImpression = delegate ()
        {
            Log("FB Native ad logged impression.");
        };

        nativeAd.NativeAdDidClick = delegate ()
        {
            Log("FB Native ad clicked.");
        };

        // After setting event handlers, initiate the native ad request.
        nativeAd.LoadAd();
        Log("FB Native ad loading...");
    }

    private void Log(string s)

    {
        Debug.Log(s);
    }
}
