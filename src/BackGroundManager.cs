/*
 * Shows the background chosen by Preferences.Instance.BackGroundCount, runs a score-bought upgrade
 * button, and switches the move flag on the movers of the active background. Start shows only the
 * matching backGrounds entry. It then either removes the button, or makes it clickable or greyed
 * depending on whether Score covers BackUpdateScore, pulsing skinIndicator while it is affordable.
 * UpdateGame spends the score, doubles the next price and tells each active ObjectMovment in
 * objectMovement to refresh. After 0.3 s it refreshes the score label and the LevelManager.
 * MoveBackGrounds and StopMoving pick one of the twelve moveBack arrays by the same
 * BackGroundCount index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BackGroundManager : MonoBehaviour
{
    /// <summary>
    /// Index-matched arrays: backGrounds[i] belongs to BackGroundCount i, and moveBackN holds the
    /// movers of BackGroundCount N-1. Every entry of a moveBack array needs an ObjectMovment
    /// component, because MoveBackGrounds and StopMoving read it without a null check.
    /// </summary>
    public GameObject[] backGrounds, moveBack1, moveBack2, moveBack3, moveBack4, moveBack5, moveBack6, moveBack7, moveBack8,
        moveBack9, moveBack10, moveBack11, moveBack12;
    /// <summary>
    /// Layout the code relies on: Button and Image on the object itself, a Text showing the price
    /// on child 0, and child 1 hidden after a purchase.
    /// </summary>
    public GameObject btnUpdate;
    public Text scoreText;
    /// <summary>
    /// Tint for the button image and price text while the upgrade cannot be paid for or was just
    /// bought.
    /// </summary>
    public Color disableColor;

    /// <summary>
    /// Pulsed by AnimateSkinIndicator only while the upgrade is affordable.
    /// </summary>
    public GameObject skinIndicator;
    /// <summary>
    /// Movers told to refresh after a purchase; those inactive in the hierarchy are skipped.
    /// </summary>
    public ObjectMovment[] objectMovement;

	void Start ()
    {
        // One background ends up active when BackGroundCount is between 0 and backGrounds.Length -
        // 1; any other value leaves every background hidden.
        for (int i = 0; i < backGrounds.Length; i++)
        {
            if (i == Preferences.Instance.BackGroundCount)
            {
                backGrounds[i].SetActive(true);
            }
            else
            {
                backGrounds[i].SetActive(false);
            }
        }
        // After two or more purchases the button is hidden and its price label is never written.
        if (Preferences.Instance.BackUpdateValue >= 2)
        {
            btnUpdate.SetActive(false);
        }
        else
        {
            // Affordable check, for example Score 150 against BackUpdateScore 100 makes the button
            // white and clickable, while Score 90 greys it and turns off raycasts.
            if (Preferences.Instance.Score >= Preferences.Instance.BackUpdateScore)
            {
                btnUpdate.GetComponent<Button>().enabled = true;
                btnUpdate.GetComponent<Image>().raycastTarget = true;
                btnUpdate.GetComponent<Image>().color = Color.white;
                btnUpdate.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
                // Starts at once and repeats every 0.9 s; UpdateGame cancels it by the same method
                // name string, so both strings must follow any rename.
                InvokeRepeating("AnimateSkinIndicator", 0, 0.9f);
            }
            else
            {
                btnUpdate.GetComponent<Button>().enabled = false;
                btnUpdate.GetComponent<Image>().raycastTarget = false;
                btnUpdate.GetComponent<Image>().color = disableColor;
                btnUpdate.transform.GetChild(0).gameObject.GetComponent<Text>().color = disableColor;
            }
            // Written in both branches so the cost is visible even while it cannot be paid.
            btnUpdate.transform.GetChild(0).gameObject.GetComponent<Text>().text = Preferences.Instance.BackUpdateScore.ToString();
        }
    }

    /// <summary>
    /// Shrinks to 0.9 over 0.4 s and returns to 1 over 0.4 s, 0.8 s in all, so each pulse ends
    /// before the next 0.9 s repeat begins.
    /// </summary>
    void AnimateSkinIndicator()
    {
        skinIndicator.SetActive(true);
        skinIndicator.transform.DOScale(0.9f, 0.4f).OnComplete(() => {
            skinIndicator.transform.DOScale(1f, 0.4f);
        });
    }

    /// <summary>
    /// Button handler that re-checks the score against the price before spending, so a call while
    /// the score is too low changes nothing.
    /// </summary>
    public void UpdateGame()
    {
        if (Preferences.Instance.Score >= Preferences.Instance.BackUpdateScore) {
            // One purchase per scene load: the button stays disabled until Start evaluates it
            // again on the next load.
            CancelInvoke("AnimateSkinIndicator");
            btnUpdate.transform.GetChild(1).gameObject.SetActive(false);
            btnUpdate.GetComponent<Button>().enabled = false;
            btnUpdate.GetComponent<Image>().raycastTarget = false;
            btnUpdate.GetComponent<Image>().color = disableColor;
            btnUpdate.transform.GetChild(0).gameObject.GetComponent<Text>().color = disableColor;
            Preferences.Instance.BackUpdateValue++;
            // Price is taken first and then doubled, for example Score 250 with price 100 leaves
            // Score 150 and a next price of 200.
            Preferences.Instance.Score -= Preferences.Instance.BackUpdateScore;
            Preferences.Instance.BackUpdateScore += Preferences.Instance.BackUpdateScore;
            btnUpdate.transform.GetChild(0).GetComponent<Text>().text = Preferences.Instance.BackUpdateScore.ToString();
            // Only movers active in the hierarchy refresh, so movers under hidden backgrounds keep
            // their previous state.
            foreach (ObjectMovment objectUpdate in objectMovement)
            {
                if (objectUpdate.gameObject.activeInHierarchy)
                {
                    objectUpdate.UpdateBackGround();
                }
            }
            // Label and LevelManager update 0.3 s later through a method-name Invoke.
            Invoke("UpdateScore", 0.3f);
        }
    }

    /// <summary>
    /// Shows the reduced score and asks the first LevelManager found in the scene to refresh, so
    /// one must exist when this runs.
    /// </summary>
    void UpdateScore()
    {
        scoreText.text = Preferences.Instance.Score.ToString();
        FindObjectOfType<LevelManager>().UpdateNewScore();
        print("Calling");
    }

    /// <summary>
    /// Sets move on every mover of the array that matches BackGroundCount (0 uses moveBack1, 11
    /// uses moveBack12); values outside 0 to 11 change nothing.
    /// </summary>
    public void MoveBackGrounds()
    {
        if (Preferences.Instance.BackGroundCount == 0)
        {
            foreach (GameObject objMove1 in moveBack1)
            {
                objMove1.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 1)
        {
            foreach (GameObject objMove2 in moveBack2)
            {
                objMove2.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 2)
        {
            foreach (GameObject objMove3 in moveBack3)
            {
                objMove3.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 3)
        {
            foreach (GameObject objMove4 in moveBack4)
            {
                objMove4.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 4)
        {
            foreach (GameObject objMove5 in moveBack5)
            {
                objMove5.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 5)
        {
            foreach (GameObject objMove6 in moveBack6)
            {
                objMove6.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 6)
        {
            foreach (GameObject objMove7 in moveBack7)
            {
                objMove7.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 7)
        {
            foreach (GameObject objMove8 in moveBack8)
            {
                objMove8.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 8)
        {
            foreach (GameObject objMove9 in moveBack9)
            {
                objMove9.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 9)
        {
            foreach (GameObject objMove10 in moveBack10)
            {
                objMove10.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 10)
        {
            foreach (GameObject objMove11 in moveBack11)
            {
                objMove11.GetComponent<ObjectMovment>().move = true;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 11)
        {
            foreach (GameObject objMove12 in moveBack12)
            {
                objMove12.GetComponent<ObjectMovment>().move = true;
            }
        }
    }

    /// <summary>
    /// Clears move on the same array MoveBackGrounds would pick, so a stop reaches exactly the
    /// objects a start reached as long as BackGroundCount has not changed in between.
    /// </summary>
    public void StopMoving()
    {
        if (Preferences.Instance.BackGroundCount == 0)
        {
            foreach (GameObject objMove1 in moveBack1)
            {
                objMove1.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 1)
        {
            foreach (GameObject objMove2 in moveBack2)
            {
                objMove2.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 2)
        {
            foreach (GameObject objMove3 in moveBack3)
            {
                objMove3.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 3)
        {
            foreach (GameObject objMove4 in moveBack4)
            {
                objMove4.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 4)
        {
            foreach (GameObject objMove5 in moveBack5)
            {
                objMove5.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 5)
        {
            foreach (GameObject objMove6 in moveBack6)
            {
                objMove6.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 6)
        {
            foreach (GameObject objMove7 in moveBack7)
            {
                objMove7.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 7)
        {
            foreach (GameObject objMove8 in moveBack8)
            {
                objMove8.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 8)
        {
            foreach (GameObject objMove9 in moveBack9)
            {
                objMove9.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 9)
        {
            foreach (GameObject objMove10 in moveBack10)
            {
                objMove10.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 10)
        {
            foreach (GameObject objMove11 in moveBack11)
            {
                objMove11.GetComponent<ObjectMovment>().move = false;
            }
        }
        else if (Preferences.Instance.BackGroundCount == 11)
        {
            foreach (GameObject objMove12 in moveBack12)
            {
                objMove12.GetComponent<ObjectMovment>().move = false;
            }
        }
    }
}
