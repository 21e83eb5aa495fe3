/*
 * Runs one play session. Start turns on the chosen player object and loops a pulse on the
 * tap-to-play text, TapToGo starts the run, and GameOver or LevelComplet ends it. The public flags
 * over and complete are read by other components and block each other, so whichever outcome comes
 * first shuts out the other. Failures are counted in Preferences, and every second one lowers
 * difficulty through LevelManager.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public LevelManager levelManager;
    public BackGroundManager backGroundManager;
    public GameObject panelGameOver;
    public GameObject panelLevelComplete;
    public GameObject panelPause;
    public GameObject btnTapToPlay;
    public GameObject[] players;
    public Camera myCamera;
    public bool over;
    public bool complete;
    public GameObject tapToPlayText;
    public GameObject spineWindwo;
    private GameObject player;

    private void Awake()
    {
    }

    private void Update()
    {
        // Holding Space sets the time scale to 0.2 and holding A sets it back to 1. The chosen
        // scale stays in effect after the key is released.
        if (UnityEngine.Input.GetKey(KeyCode.Space))
            Time.timeScale = 0.2f;
        else if (UnityEngine.Input.GetKey(KeyCode.A))
            Time.timeScale = 1f;
    }

    private void Start()
    {
        this.btnTapToPlay.SetActive(true);
        // PlayerNo indexes the players array directly, so it must lie within its bounds.
        this.player = this.players[Preferences.Instance.PlayerNo];
        this.player.SetActive(true);
        this.PopUpText();
    }

    private void PopUpText()
    {
        // Each shrink-then-grow tween starts the next one from its OnComplete, so the pulse
        // repeats for as long as the text object lives.
        this.tapToPlayText.transform.DOScale(0.95f, 0.2f).OnComplete(() => this.tapToPlayText.transform.DOScale(1f, 0.2f).OnComplete(() => this.PopUpText()));
    }

    public void TapToGo()
    {
        this.btnTapToPlay.SetActive(false);
        this.player.GetComponent<Player>().StartRunning();
        this.player.GetComponent<BoxCollider2D>().enabled = true;
        this.backGroundManager.MoveBackGrounds();
    }

    public void GameOver()
    {
        // Once the level is complete, a later death neither counts as a failure nor shows the
        // game-over panel.
        if (this.complete)
            return;
        this.over = true;
        ++Preferences.Instance.GameOverValue;
        // Example: the first failure raises GameOverValue to 1 and does nothing else; the second
        // reaches 2, lowers speed through ReduceComplexity and resets the counter to 0.
        if (Preferences.Instance.GameOverValue >= 2)
        {
            this.levelManager.ReduceComplexity();
            Preferences.Instance.GameOverValue = 0;
        }
        this.StartCoroutine(this.WaitInGameOver());
        this.backGroundManager.StopMoving();
    }

    private IEnumerator WaitInGameOver()
    {
        // The two-second wait lets the death effects play before the panel appears.
        yield return new WaitForSeconds(2f);
        this.panelGameOver.SetActive(true);
        ZalrefenSdk.Instance.ShowSequence(0);
        Object.FindObjectOfType<MyGameAnalytis>().failLevel();
    }

    public void LevelComplet()
    {
        if (this.over)
            return;
        this.complete = true;
        // A completed level resets the failure streak.
        Preferences.Instance.GameOverValue = 0;
        this.panelLevelComplete.SetActive(true);
        this.spineWindwo.SetActive(false);
        ZalrefenSdk.Instance.ShowSequence(0);
        Object.FindObjectOfType<MyGameAnalytis>().EndLevel();
    }

    public void ReplayGame() => SceneManager.LoadScene("GamePlay");

    public void ShowSpinner()
    {
        if (this.over)
            return;
        // complete is set at once, so a death during the 1.5 second delay cannot reach GameOver;
        // ShowNOw sets it again when the delay ends.
        this.complete = true;
        this.Invoke("ShowNOw", 1.5f);
    }

    private void ShowNOw()
    {
        this.complete = true;
        this.spineWindwo.SetActive(true);
    }

    /// <summary>
    /// Adds 500 through the ScoreCounterInUpdate on this same GameObject.
    /// </summary>
    public void GiveAwardOfCoins() => this.gameObject.GetComponent<ScoreCounterInUpdate>().AdScore(500);
}
