/*
 * Drives a reward button whose visible part is the child object. The child starts hidden and can
 * be shown or hidden, with any exception logged and reported to Crashlytics. A click passes this
 * button to ZalrefenSdk.showRewPriority, and Rewarded logs a message for the configured reward
 * type.
 */
using UnityEngine;
using UnityEngine.UI;


public class RewardButton : MonoBehaviour
{
    public RewardType myRewardType;
    public GameObject child;

    public void  Awake()
    {
        // Hiding the child in Awake keeps the button invisible until something calls enableMe.
        disableMe();
    }

    public void enableMe()
    {
        // If child is unassigned, SetActive throws; the exception is caught and reported so it
        // does not reach the caller.
        try
        {
            child.SetActive(true);
        }
        catch (System.Exception ex)
          {
            Debug.Log(ex, this);
            Fabric.Crashlytics.Crashlytics.RecordCustomException("enableMe", "at RewardButton.cs", ex.ToString());
        }
    }

    public void disableMe()
    {
        try
        {
            child.SetActive(false);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex, this);
            Fabric.Crashlytics.Crashlytics.RecordCustomException("disableMe", "at RewardButton.cs", ex.ToString());

        }
    }

    public void Rewarded()
    {
        Debug.Log("Rewarding and disabling my child " + this.gameObject.name);
        // Each case only writes a log line naming the type, and any value not listed matches no
        // case and does nothing.
        switch (myRewardType)
        {
            case RewardType.DOUBLECOINS:
                Debug.Log("Doubling coins " + myRewardType);

                break;
            case RewardType.CONTINUE:
                Debug.Log("continue game " + myRewardType);

                break;
            case RewardType.BOOST5MIN:
                Debug.Log("Boost 5 min " + myRewardType);

                break;
            case RewardType.DOUBLEOFFLINE:
                Debug.Log("Double offline " + myRewardType);

                break;
            case RewardType.DOUBLELEVELUP:
                Debug.Log("Double level up " + myRewardType);

                break;
            case RewardType.UNLOCKNEXT:
                Debug.Log("unlock next " + myRewardType);

                break;
            case RewardType.FLYBIRD:
                Debug.Log("fly bird " + myRewardType);

                break;
        }
    }
    public void btnOnClick()
    {
        // GetComponent returns the first RewardButton on this GameObject, which is this one unless
        // several are attached.
        ZalrefenSdk.Instance.showRewPriority(this.gameObject.GetComponent<RewardButton>());
    }

}
