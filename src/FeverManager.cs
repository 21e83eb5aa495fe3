/*
 * Fills a fever bar in four steps, one per FeverProgress call, for example three calls show 0.75.
 * On the fourth step it puts the selected Player into fever, shows txtFever and blinks the bar red
 * every 0.5 s. While fever is on, further progress calls are ignored. FinishFever stops the blink,
 * empties the bar, and lets progress count again only 20 s later through StartAgain.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FeverManager : MonoBehaviour
{
    public Player[] players;
    public Image feverImgs;
    public GameObject txtFever;

    bool getFever = true;
    /// <summary>
    /// increasVlue counts steps taken and feverValue is the number of steps needed for fever.
    /// </summary>
    int increasVlue, feverValue = 4;
    float fillAmount;

    private void Start()
    {
        fillAmount = (float)increasVlue / (float)feverValue;
        feverImgs.fillAmount = fillAmount;
    }

    public void FeverProgress()
    {
        if (!getFever)
            return;
        increasVlue++;
        fillAmount = (float)increasVlue / (float)feverValue;
        feverImgs.DOFillAmount(fillAmount, 0.3f);
        if (increasVlue == feverValue)
        {
            GetFever();
        }
    }

    void GetFever()
    {
        players[Preferences.Instance.PlayerNo].GetFever();
        getFever = false;
        InvokeRepeating("BlinkingFever", 0f, 0.5f);
        txtFever.SetActive(true);
    }

    void BlinkingFever()
    {
        feverImgs.DOColor(Color.red, 0.2f).OnComplete(() =>
        {
            feverImgs.DOColor(Color.white, 0.2f).OnComplete(() =>
            {
                
            });
        });
    }

    public void FinishFever()
    {
        CancelInvoke("BlinkingFever");
        txtFever.SetActive(false);
        increasVlue = 0;
        fillAmount = (float)increasVlue / (float)feverValue;
        feverImgs.fillAmount = fillAmount;
        Invoke("StartAgain", 20);
    }

    void StartAgain()
    {
        getFever = true;
    }
}
