/*
 * Builds and recycles a strip of platform pieces and shifts them vertically when the player taps.
 * Start picks one of nine prefab sets by BasePartSetValue, then calls GenerateEnvironment
 * repeatedly until generteCount pieces exist. Each piece goes to the right of the previous one at
 * a height chosen by CaculateYAxis. CalculateDistance records the piece being aligned and moves
 * workingParts[changePart] ahead of the last placed piece once it is 15 units from the player,
 * cycling through the list. AlignBasePart and AlignBySelf move that piece and the player one unit
 * toward the next piece's height, and StopForTutorial freezes time until a tap.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnvironmentManager : MonoBehaviour
{
    /// <summary>
    /// Nine prefab sets plus baseParts, the set in use; a BasePartSetValue outside 0 to 8 leaves
    /// baseParts as assigned in the inspector.
    /// </summary>
    public GameObject[] basePartsSet1, basePartsSet2, basePartsSet3, basePartsSet4, basePartsSet5, basePartsSet6, 
        basePartsSet7, basePartsSet8, basePartsSet9, baseParts;
    /// <summary>
    /// Spawned pieces in spawn order; a piece's index here equals its PartNumber.alignNumber.
    /// </summary>
    public List<GameObject> workingParts;
    public GameObject[] players;
    public GameObject parent;
    public GameObject blackScreen;
    public GameObject player;
    public int generteCount = 10;
    /// <summary>
    /// Duration in seconds of each one-unit vertical tween.
    /// </summary>
    public float baseAdjustSpeed = 0.2f;

    private GameObject newPart, baseAlignPart;
    private Vector2 position, pPosition;
    bool first = true;
    /// <summary>
    /// firstfour counts the flat lead-in pieces, pYAxis is the previous piece's height offset, and
    /// changePart and repositionCount both start at 0 and wrap at workingParts.Count.
    /// </summary>
    int baseMoveValue, nextPartNumber , changePart, yAxisValue , partIndex, totalParts,repositionCount,firstfour,random, pYAxis;
    private float newValue, xAxis;
    /// <summary>
    /// The two non-zero height offsets a piece can take.
    /// </summary>
    int[] yAxisValues = new int[2] { 1, -1 };

    /// <summary>
    /// pPart and nPart index a piece and the one after it for the marker check in RepositionBase;
    /// both wrap from 19 to 0, so that check needs at least 20 pieces in workingParts.
    /// </summary>
    int pPart = 19;
    public bool reposition = true;
    /// <summary>
    /// sortingValue drops by one per placed piece so each new piece draws behind earlier ones;
    /// nPart starts at 0, so the first check pairs piece 19 with piece 0; alignCount starts at 5,
    /// so the first height choice after the lead-in can already be random.
    /// </summary>
    int sortingValue,nPart ,alignCount = 5;

    public GameObject text;
    int tutorialCount;

    private void Start()
    {
        switch (Preferences.Instance.BasePartSetValue)
        {
            case 0:
                baseParts = basePartsSet1;
                break;
            case 1:
                baseParts = basePartsSet2;
                break;
            case 2:
                baseParts = basePartsSet3;
                break;
            case 3:
                baseParts = basePartsSet4;
                break;
            case 4:
                baseParts = basePartsSet5;
                break;
            case 5:
                baseParts = basePartsSet6;
                break;
            case 6:
                baseParts = basePartsSet7;
                break;
            case 7:
                baseParts = basePartsSet8;
                break;
            case 8:
                baseParts = basePartsSet9;
                break;
        }
        // Each call creates one piece until totalParts reaches generteCount, and the call after
        // that stops the repeat.
        InvokeRepeating("GenerateEnvironment", 0.1f, 0.01f);
        player = players[Preferences.Instance.PlayerNo];
    }

    /// <summary>
    /// X placement example: the first piece sits at 0 and xAxis takes baseParts[0].partNumber; with
    /// partNumbers 2 then 3, the second piece sits at 2 + 0 + 3 = 5, so the gap between neighbours
    /// is the sum of both pieces' partNumber.
    /// </summary>
    void GenerateEnvironment()
    {
        // Runs before the stop check, so even the finishing call advances the height state.
        CaculateYAxis();
        if (totalParts == generteCount)
        {
            CancelInvoke("GenerateEnvironment");
            blackScreen.SetActive(false);
            // Start-time marker pass over the finished strip.
            CheckPerfect();
        }
        else if (first)
        {
            first = false;
            position = new Vector2(0, yAxisValue);
            // partIndex starts at 0 here, so this piece is baseParts[0], matching the xAxis value
            // read below.
            newPart = Instantiate(baseParts[partIndex].gameObject, position, Quaternion.identity);
            newPart.transform.parent = parent.transform;
            newPart.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = sortingValue;
            // totalParts is read before it is incremented, so alignNumber equals the piece's index
            // in workingParts.
            newPart.GetComponent<PartNumber>().alignNumber = totalParts;
            workingParts.Add(newPart);
            xAxis = baseParts[0].GetComponent<PartNumber>().partNumber;
            pPosition = newPart.transform.position;
        }
        else
        {
            newValue = xAxis + pPosition.x + baseParts[partIndex].GetComponent<PartNumber>().partNumber;
            position = new Vector2(newValue, yAxisValue);
            newPart = Instantiate(baseParts[partIndex].gameObject, position, Quaternion.identity);
            newPart.transform.parent = parent.transform;
            newPart.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = sortingValue;
            newPart.GetComponent<PartNumber>().alignNumber = totalParts;
            pPosition = newPart.transform.position;
            workingParts.Add(newPart);
            xAxis = baseParts[partIndex].GetComponent<PartNumber>().partNumber;
        }
        partIndex++;
        // Prefabs repeat through the set in order.
        if (partIndex == baseParts.Length)
        {
            partIndex = 0;
        }
        totalParts++;
        // Every ninth piece (totals 9, 18, ...) gets heartNumber 1.
        if (totalParts % 9 == 0)
        {
            newPart.GetComponent<PartNumber>().heartNumber = 1;
        }
        sortingValue--;
    }

    /// <summary>
    /// Hides child 2 on each piece whose rounded height equals the next piece's; the last piece is
    /// not compared with the first.
    /// </summary>
    private void CheckPerfect()
    {
        for (int i = 0; i < workingParts.Count - 1; i++)
        {
            if (Mathf.RoundToInt(workingParts[i].gameObject.transform.position.y) ==
                Mathf.RoundToInt(workingParts[i + 1].gameObject.transform.position.y))
            {
                workingParts[i].gameObject.transform.GetChild(2).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves a piece behind the player to just past the last placed piece, using the same x rule as
    /// GenerateEnvironment but with the spacing read from workingParts[repositionCount]. It also
    /// resets the piece's tint and sorting, and updates child 2 on pPart from its height against
    /// nPart.
    /// </summary>
    void RepositionBase(GameObject basePart)
    {
        if (!reposition)
            return;
        CaculateYAxis();
        newValue = xAxis + pPosition.x + workingParts[repositionCount].GetComponent<PartNumber>().partNumber;
        basePart.transform.localPosition = new Vector3(newValue, yAxisValue, 0);
        basePart.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = sortingValue;
        // Restores white in case the piece was tinted, such as piece 0 turned yellow during the
        // lead-in.
        basePart.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
        basePart.GetComponent<PartNumber>().HideActivate();
        pPosition = basePart.transform.position;
        xAxis = workingParts[repositionCount].GetComponent<PartNumber>().partNumber;
        if (repositionCount < workingParts.Count - 1)
        {
            repositionCount++;
        }
        else
        {
            repositionCount = 0;
        }
        sortingValue--;

        if (Mathf.RoundToInt(workingParts[pPart].gameObject.transform.position.y) ==
            Mathf.RoundToInt(workingParts[nPart].gameObject.transform.position.y))
        {
            workingParts[pPart].gameObject.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            workingParts[pPart].gameObject.transform.GetChild(2).gameObject.SetActive(true);
        }
        pPart++;
        nPart++;
        if (pPart > 19)
        {
            pPart = 0;
        }
        if (nPart > 19)
        {
            nPart = 0;
        }
        // Whenever pPart lands on 0, 7 or 14, alignCount resets, so the next two height choices
        // that follow a flat piece stay flat.
        if (pPart % 7 == 0)
        {
            alignCount = 0;
        }
    }

    void CaculateYAxis()
    {
        // The first four pieces sit at height 0. newPart here is the piece from the previous call,
        // so calls two to four hide children 3 and 4 on pieces 0 to 2, and the second call tints
        // piece 0 yellow.
        if (firstfour < 4)
        {
            yAxisValue = 0;
            if (newPart)
            {
                newPart.transform.GetChild(3).gameObject.SetActive(false);
                newPart.transform.GetChild(4).gameObject.SetActive(false);
            }
            if (firstfour == 1)
            {
                newPart.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.yellow;
            }
            firstfour++;
        }
        else if (pYAxis == -1)
        {
            yAxisValue = 0;
        }
        else if (pYAxis == 1)
        {
            yAxisValue = 0;
        }
        else if (pYAxis == 0)
        {
            if (alignCount < 2)
            {
                yAxisValue = 0;
                alignCount++;
            }
            else
            {
                // Random.Range with int bounds excludes the upper bound, so the choice is 1 or -1.
                random = Random.Range(0, yAxisValues.Length);
                yAxisValue = yAxisValues[random];
            }
        }
        // Saved so the next call decides from this piece's height.
        pYAxis = yAxisValue;
    }

    /// <summary>
    /// Only one piece is recycled per call; nextPartNumber may equal workingParts.Count here and is
    /// wrapped by its readers.
    /// </summary>
    public void CalculateDistance(GameObject alignPart)
    {
        if(!player)
            return;
        baseAlignPart = alignPart;
        nextPartNumber = baseAlignPart.GetComponent<PartNumber>().alignNumber + 1;
        float distance = Vector2.Distance(player.transform.position, workingParts[changePart].transform.position);
        if (distance >= 15)
        {
            RepositionBase(workingParts[changePart]);
            if (changePart < workingParts.Count - 1)
            {
                changePart++;
            }
            else
            {
                changePart = 0;
            }
        }
    }

    /// <summary>
    /// Freezes the game only when the current piece and the next one differ in height; the tweens
    /// use SetUpdate(true) to run on unscaled time while Time.timeScale is 0, and AlignBasePart on
    /// levels 0 and 1 restores it.
    /// </summary>
    public void StopForTutorial()
    {
        // alignNumber + 1 equals Count for the last piece, so it is compared with the first piece.
        if (nextPartNumber == workingParts.Count)
        {
            nextPartNumber = 0;
        }
        if (baseAlignPart.transform.localPosition.y == workingParts[nextPartNumber].gameObject.transform.localPosition.y)
            return;
        AnimateHand();
        text.SetActive(true);
        text.transform.DOScale(0.8f, 0.3f).OnComplete(() =>
        {
            text.transform.DOScale(0.8f, 0.3f).OnComplete(() =>
            {
                
            }).SetUpdate(true);
        }).SetUpdate(true);
        tutorialCount++;
        Time.timeScale = 0;
    }
     
    /// <summary>
    /// Loops between scale 1 and 0.8 on unscaled time until a tap hides the hint.
    /// </summary>
    void AnimateHand()
    {
        text.transform.GetChild(0).gameObject.transform.DOScale(1, 0.3f).OnComplete(() => 
        {
            text.transform.GetChild(0).gameObject.transform.DOScale(0.8f, 0.3f).OnComplete(() =>
            {
                AnimateHand();
            }).SetUpdate(true);
        }).SetUpdate(true);
    }

    /// <summary>
    /// Tap handler: on levels 0 and 1 it first ends the tutorial freeze and stops the hand tween.
    /// It then moves the player and the current piece together by one unit toward the next piece's
    /// height; for example, current 0 and next 1 raises both by 1. Finally it sets addPerfect and
    /// calls GetPerfect when the Player is perfect, otherwise sets perfectAdCount to 1 and calls
    /// FinishFever.
    /// </summary>
    public void AlignBasePart()
    {
        if (Preferences.Instance.Level == 0 || Preferences.Instance.Level == 1)
        {
            Time.timeScale = 1;
            text.SetActive(false);
            text.transform.GetChild(0).DOKill();
        }
        if (player)
        {
            if (nextPartNumber == workingParts.Count)
            {
                nextPartNumber = 0;
            }
            // When the heights are equal both branches run; both tweens start from the same value,
            // so the last one wins and a tap on a level piece lowers it one unit.
            if (baseAlignPart.transform.localPosition.y <= workingParts[nextPartNumber].gameObject.transform.localPosition.y)
            {
                baseMoveValue = 1;
                player.transform.DOLocalMoveY(player.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
                baseAlignPart.transform.DOLocalMoveY(baseAlignPart.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
            }
            if (baseAlignPart.transform.localPosition.y >= workingParts[nextPartNumber].gameObject.transform.localPosition.y)
            {
                baseMoveValue = -1;
                player.transform.DOLocalMoveY(player.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
                baseAlignPart.transform.DOLocalMoveY(baseAlignPart.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
            }
            if (player.GetComponent<Player>().perfect)
            {
                player.GetComponent<Player>().addPerfect = true;
                player.GetComponent<Player>().GetPerfect();
            }
            else
            {
                player.GetComponent<Player>().perfectAdCount = 1;
                player.GetComponent<Player>().FinishFever();
            }
        }
    }

    /// <summary>
    /// Same one-unit move without the tutorial or perfect handling, and it returns early when the
    /// rounded heights already match, so a level piece is never moved.
    /// </summary>
    public void AlignBySelf()
    {
        if (player)
        {
            if (nextPartNumber == workingParts.Count)
            {
                nextPartNumber = 0;
            }
            if (Mathf.RoundToInt(baseAlignPart.transform.localPosition.y) ==
                Mathf.RoundToInt(workingParts[nextPartNumber].gameObject.transform.localPosition.y))
                return;
            if (baseAlignPart.transform.localPosition.y <= workingParts[nextPartNumber].gameObject.transform.localPosition.y)
            {
                baseMoveValue = 1;
                player.transform.DOLocalMoveY(player.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
                baseAlignPart.transform.DOLocalMoveY(baseAlignPart.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
            }
            if (baseAlignPart.transform.localPosition.y >= workingParts[nextPartNumber].gameObject.transform.localPosition.y)
            {
                baseMoveValue = -1;
                player.transform.DOLocalMoveY(player.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
                baseAlignPart.transform.DOLocalMoveY(baseAlignPart.transform.localPosition.y + baseMoveValue, baseAdjustSpeed);
            }
        }
    }

   
}
