using UnityEngine;

/// <summary>
/// The game's ad manager: reads the ad config through JsonGenerator, keeps an interstitial and a
/// rewarded video loaded through the FB components on this object, and shows them.
/// </summary>
public class ZalrefenSdk : MonoBehaviour
{
    public static ZalrefenSdk Instance;
    public JsonGenerator jsonGenerator;
    public string interstitialPlacementId;
    public string rewardedPlacementId;
    // Static, so that the sequences' skip-first and count last across scene loads.
    private static AllGamesData gamesData;
    private FBInterstitialAd interstitialAd;
    private FBRewardedVideoAd rewardedVideoAd;
    private RewardButton rewardButton;
    private bool rewardButtonsShown;
    private bool interstitialPending, rewardedPending;

    private void Awake()
    {
        Instance = this;
        this.interstitialAd = this.GetComponent<FBInterstitialAd>();
        this.rewardedVideoAd = this.GetComponent<FBRewardedVideoAd>();
    }

    private void Start()
    {
        if (gamesData == null && this.jsonGenerator.DataisPresent())
            gamesData = JsonUtility.FromJson<AllGamesData>(this.jsonGenerator.FetchJson());
    }

    /// <summary>
    /// Ads are requested only here, never from an ad callback: the wrappers dispose their current
    /// ad right after calling out. A request waits for its load, since a new one disposes it.
    /// </summary>
    private void Update()
    {
        if (!this.interstitialAd.isLoaded && !this.interstitialPending)
            this.interstitialAd.RequestInterstitial(this.interstitialPlacementId);
        this.interstitialPending = !this.interstitialAd.isLoaded;
        if (!this.rewardedVideoAd.isLoaded)
        {
            if (!this.rewardedPending)
                this.rewardedVideoAd.RequestRewardedVideo(this.rewardedPlacementId);
        }
        else if (!this.rewardButtonsShown)
        {
            this.rewardButtonsShown = true;
            foreach (RewardButton button in Object.FindObjectsOfType<RewardButton>())
                button.enableMe();
        }
        this.rewardedPending = !this.rewardedVideoAd.isLoaded;
    }

    /// <summary>
    /// Shows the next network of the sequence at index; with skipFirst its first call after the
    /// program starts shows nothing.
    /// </summary>
    public void ShowSequence(int index)
    {
        AdSequence sequence = gamesData.Adsequence[index];
        if (sequence.skipFirst && sequence.IsFirst)
            return;
        AdNetwork network = sequence.adSequence[sequence.Count % sequence.adSequence.Length];
        ++sequence.Count;
        if (network == AdNetwork.FACEBOOK)
            this.interstitialAd.ShowInterstitial();
    }

    public void showRewPriority(RewardButton button)
    {
        this.rewardButton = button;
        this.rewardedVideoAd.ShowRewardedVideo();
    }

    /// <summary>
    /// Rewards the button that asked and hides the reward buttons until the next video loads.
    /// </summary>
    public void rewardedCompletedSuccessfulyGiveReward()
    {
        this.rewardButton.Rewarded();
        this.rewardButtonsShown = false;
        foreach (RewardButton button in Object.FindObjectsOfType<RewardButton>())
            button.disableMe();
    }
}
