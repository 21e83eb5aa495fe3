/*
 * Sends GameAnalytics progression events: it initializes the SDK and logs a game start shortly
 * after launch, then logs level-complete, best-score and level-fail events using values read from
 * Preferences.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class MyGameAnalytis : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
       // Invoke finds executeNow by its name string after 0.4 seconds, so renaming that method
       // stops the call without a compile error.
       Invoke("executeNow", 0.4f);
    }

    void executeNow()
    {
        GameAnalytics.Initialize();

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Game Start");
    }
    public void resourceEvent()
    {
    }

    public void EndLevel()
    {
        int bestScore = Preferences.Instance.HighScore;
        int level = Preferences.Instance.Level;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Level Completed " + level );
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Best Score " + bestScore);



    }

    public void failLevel()
    {
        int level = Preferences.Instance.Level;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Level Failed " + level);

    }
}
