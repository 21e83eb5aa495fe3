/*
 * Counts a displayed score up one point per CountInterval seconds toward a target set by AdScore,
 * adding each point to Preferences.Score as it goes.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreCounterInUpdate : MonoBehaviour
{

    public Text ScoreText;
    public float timer;


    int Score;
    /// <summary>
    /// Not reset by AdScore, so a new target continues from the last count: after reaching 30,
    /// AdScore(50) adds 20 more.
    /// </summary>
    int i;
    bool adScore = false;
    public float CountInterval = 0.05f;
    public void AdScore(int adingScore)
    {
        Score = adingScore;
        adScore = true;
    }
    void Update()
    {
        if (adScore == true)
        {
            timer += Time.deltaTime;
            if (i < Score && timer >= CountInterval)
            {
                i++;
                Preferences.Instance.Score += 1;
                ScoreText.text = i.ToString();
                timer = 0;

                if (i >= Score)
                {
                    adScore = false;
                }

            }

        }

    }
}
