/*
 * Awards the points of the wheel segment the arrow stops on. When the spinner halts it calls
 * DetectCollision, enabling this object's trigger; the segment collider's name picks the amount,
 * and AddScore starts two chains at once: CoinAnimation adds one point per tween completion to
 * Preferences.Score and the UI texts, while MoveCoin keeps flying coins from position to reachPos
 * until the count is done. After the last point, Complete waits 0.5 s, hides the spinner and calls
 * GameManager.LevelComplet.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpinnerArrow : MonoBehaviour
{
    public GameObject spinner;
    int addScore;
    public Text score, windScore;
    int addedScore;

    public GameObject coin;
    public Transform position, reachPos;

    // Start is called before the first frame update
    void Start()
    {
        windScore.text = "0";
    }
    public void DetectCollision()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A collider name outside these cases leaves addScore at its previous value, which is 0
        // before any match.
        switch (collision.name)
        {
            case "100":
                addScore = 100;
                break;
            case "10":
                addScore = 10;
                break;
            case "200":
                addScore = 200;
                break;
            case "300":
                addScore = 300;
                break;
            case "75":
                addScore = 75;
                break;
            case "50":
                addScore = 50;
                break;
            case "500":
                addScore = 500;
                break;
        }
        AddScore();
    }

 

    private void AddScore()
    {
        print("Ad Score: " + addScore);
        CoinAnimation();
        MoveCoin();
    }

    /// <summary>
    /// Sends one coin at a time, each over 0.2 s, until addedScore reaches addScore.
    /// </summary>
    private void MoveCoin()
    {
        if (addedScore < addScore)
        {
            GameObject newCoin = Instantiate(coin, position.transform.position, Quaternion.identity);
            newCoin.transform.parent = position.transform;
            newCoin.transform.DOMove(reachPos.position, 0.2f).OnComplete(delegate
            {
                Destroy(newCoin);
                MoveCoin();
            });
        }
    }
    private void CoinAnimation()
    {
        // The near-zero scale tween acts as a one-step delay, so points are counted roughly one
        // per frame rather than all at once.
        score.transform.DOScale(1, 0.0001f).OnComplete(delegate
        {

            if (addedScore < addScore)
            {
                addedScore++;
                Preferences.Instance.Score++;
                score.text = Preferences.Instance.Score.ToString();
                windScore.text = addedScore.ToString();

                CoinAnimation();
            }
            else
            {
                StartCoroutine(Complete());
            }
        });
    }


    IEnumerator Complete()
    {
        yield return new WaitForSeconds(0.5f);
        spinner.SetActive(false);
        FindObjectOfType<GameManager>().LevelComplet();
    }
}
