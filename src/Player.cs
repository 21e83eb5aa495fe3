/*
 * Runs the player character. Awake reads speed and distances from Preferences and spawns the
 * level-end object; while running, Update moves right, adds up distance and refreshes the progress
 * bar and text. Triggers pass contacts to EnvironmentManager, LevelManager and FeverManager. Death
 * and FarwardDeath lead to CommonInDeath, which scatters body parts, records the distance and
 * calls GM.GameOver; the UnFollow trigger leads to Succeded, which calls GM.ShowSpinner and
 * LeveProgress. Fever adds speed and counts down base contacts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public GameManager GM;
    public LevelManager levelManager;
    public EnvironmentManager environmentManager;
    public ParabolaController parabolaControler;
    public FeverManager feverManager;
    public InputController inputController;
    public bool running;
    public Animator animator;
    public Image distanceFillImage;
    public Text txtDistance;
    public GameObject handPrefab;
    public GameObject[] bodyParts;
    public GameObject txtPerfect;
    public GameObject perfectPos;
    public GameObject flame;
    public GameObject celebrateParticles;
    public GameObject resizeHead;
    public GameObject meltingParticles;
    public GameObject followHead;
    public GameObject followPoint;
    public bool headFollow;
    public GameObject[] matchStickParts;
    public GameObject perfectParticles;
    public GameObject reachParticles;
    public GameObject matchStickParticles;
    public bool addPerfect;
    public bool perfect;
    public bool fever;
    public float speed = 1f;
    private Vector2 lastPosition;
    private float distanceTravelled;
    /// <summary>
    /// Target distance of the level; Awake replaces it with LevelStartDistance, and it is the
    /// divisor of the fill bar.
    /// </summary>
    private float currentDistance = 100f;
    /// <summary>
    /// Distance carried over from earlier levels, added to distanceTravelled wherever distance is
    /// shown or recorded.
    /// </summary>
    private int coveredDistance;
    private float distanceFillAmount;
    private GameObject handi;
    public GameObject runningFlame;
    public Color deadColor;
    private GameObject blinkBody;
    /// <summary>
    /// Base contacts left in fever; FinishFever resets it to 15.
    /// </summary>
    private int feverCount = 15;
    public GameObject heartCollectParticles;
    public GameObject coin;
    public GameObject coinPos;
    public GameObject finalPos;
    public int perfectAdCount = 1;

    private void Awake()
    {
        this.speed = Preferences.Instance.Speed;
        this.currentDistance = Preferences.Instance.LevelStartDistance;
        this.coveredDistance = Preferences.Instance.LevelEndDistance;
        // The end object is placed 8 units short of the target distance at height 8; e.g.
        // LevelStartDistance 100 gives x 92.
        this.handi = Object.Instantiate<GameObject>(this.handPrefab, new Vector2(this.currentDistance - 8f, 8f), Quaternion.identity);
        this.distanceFillAmount = this.distanceTravelled / this.currentDistance;
        this.distanceFillImage.fillAmount = this.distanceFillAmount;
        // distanceTravelled is 0 here, so the bar starts empty and the text shows only the
        // carried-over distance.
        this.txtDistance.text = Mathf.RoundToInt(this.coveredDistance + this.distanceTravelled) + "m";
        this.blinkBody = this.transform.GetChild(0).gameObject;
    }

    private void Update()
    {
        if (!this.running)
            return;
        this.transform.Translate(Vector2.right * this.speed * Time.deltaTime);
        // The speed gain is per frame, not per second; at 60 frames per second it adds 0.006 each
        // second.
        this.speed += 0.0001f;
        // Adds the straight-line step since the last frame; lastPosition holds the zero vector
        // until the first frame sets it.
        this.distanceTravelled += Vector2.Distance(this.transform.position, this.lastPosition);
        this.lastPosition = this.transform.position;
        // e.g. 50 travelled of a 100 target gives a fill of 0.5.
        this.distanceFillAmount = this.distanceTravelled / this.currentDistance;
        this.distanceFillImage.fillAmount = this.distanceFillAmount;
        this.txtDistance.text = Mathf.RoundToInt(this.coveredDistance + this.distanceTravelled) + "m";
        if (!this.headFollow)
            return;
        this.followHead.transform.position = this.followPoint.transform.position;
    }

    public void StartRunning()
    {
        this.flame.SetActive(false);
        this.runningFlame.SetActive(true);
        this.GetComponent<Player>().enabled = true;
        this.running = true;
        this.animator.enabled = true;
        this.parabolaControler.FollowParabola();
        // Only player 1 grows its head, to scale 9.5 over two seconds.
        if (Preferences.Instance.PlayerNo != 1)
            return;
        this.resizeHead.transform.DOScale(9.5f, 2f).SetEase(Ease.Linear);
    }

    public void Death()
    {
        this.GetComponent<BoxCollider2D>().enabled = false;
        // Child 3 is shown and detached before CommonInDeath destroys this object, so it stays in
        // the scene.
        this.transform.GetChild(3).gameObject.SetActive(true);
        this.transform.GetChild(3).transform.parent = null;
        this.running = false;
        this.CommonInDeath();
        this.parabolaControler.Animation = false;
        if (this.meltingParticles == null)
            return;
        this.meltingParticles.SetActive(false);
    }

    public void FarwardDeath()
    {
        if (this.meltingParticles != null)
            this.meltingParticles.SetActive(false);
        this.GetComponent<BoxCollider2D>().enabled = false;
        this.parabolaControler.Animation = false;
        // Tips the player forward over 0.2 seconds; running stays true until OnComplete, so Update
        // keeps moving it during the turn.
        this.transform.DORotate(new Vector3(0.0f, 0.0f, -90f), 0.2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            this.transform.GetChild(2).gameObject.SetActive(true);
            this.transform.GetChild(2).transform.parent = null;
            this.running = false;
            this.CommonInDeath();
        });
    }

    private void CommonInDeath()
    {
        // The total is truncated to an int, while the running text in Update rounds it.
        this.levelManager.GameOverCalculations((int) ((double) this.coveredDistance + (double) this.distanceTravelled));
        this.txtDistance.text = ((int) ((double) this.coveredDistance + (double) this.distanceTravelled)).ToString() + "m";
        foreach (GameObject bodyPart in this.bodyParts)
        {
            bodyPart.GetComponent<SpriteRenderer>().color = this.deadColor;
            bodyPart.name = "Dead";
            // Unparented parts with a Rigidbody2D outlive the Destroy below and fall under
            // physics.
            bodyPart.transform.parent = null;
            bodyPart.GetComponent<CapsuleCollider2D>().enabled = true;
            bodyPart.AddComponent<Rigidbody2D>();
        }
        foreach (GameObject matchStickPart in this.matchStickParts)
            matchStickPart.GetComponent<SpriteRenderer>().color = this.deadColor;
        Object.Instantiate<GameObject>(this.reachParticles, this.transform.position, Quaternion.identity);
        this.runningFlame.SetActive(false);
        if (this.resizeHead != null)
            this.resizeHead.transform.DOKill();
        this.feverManager.FinishFever();
        // Destroy takes effect at the end of the frame, so the GameOver call after it still runs.
        Object.Destroy(this.gameObject);
        this.GM.GameOver();
    }

    private void Blinking()
    {
        this.blinkBody.SetActive(false);
        this.blinkBody.transform.DOScale(1f, 0.2f).OnComplete(() => this.blinkBody.SetActive(true));
    }

    public void GetFever()
    {
        this.fever = true;
        this.speed += 5f;
        Object.FindObjectOfType<InputController>().fever = true;
        this.transform.GetChild(5).gameObject.SetActive(true);
    }

    public void FinishFever()
    {
        // Stops any blinking started near the end of fever.
        this.CancelInvoke("Blinking");
        this.feverCount = 15;
        this.fever = false;
        Object.FindObjectOfType<InputController>().fever = false;
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.blinkBody.SetActive(true);
        this.feverManager.FinishFever();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!this.running)
            return;
        if (other.tag == "Base")
        {
            other.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().DOColor(Color.yellow, 0.3f);
            this.environmentManager.CalculateDistance(other.gameObject);
            if (!this.fever)
                return;
            --this.feverCount;
            // Example: feverCount starts at 15; the 13th base contact in fever lowers it to 2,
            // starts blinking every 0.4 seconds and removes the fever speed; the 15th reaches 0
            // and ends fever.
            if (this.feverCount == 2)
            {
                this.InvokeRepeating("Blinking", 0.0f, 0.4f);
                this.speed -= 5f;
            }
            if (this.feverCount == 0)
                this.FinishFever();
            // While fever is on, InputController skips aligning, so each base contact aligns here
            // instead, the last one included.
            this.environmentManager.AlignBySelf();
        }
        else if (other.tag == "Last")
            other.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().DOColor(Color.yellow, 0.3f);
        else if (other.tag == "Perfect" && !this.perfect)
        {
            this.perfect = true;
            // Outside level 0 only the flag is set; on level 0 it clears InputController.first to
            // allow one align and calls StopForTutorial.
            if (Preferences.Instance.Level != 0)
                return;
            this.inputController.first = false;
            this.environmentManager.StopForTutorial();
        }
        else if (other.tag == "Stick")
        {
            this.AnimateCoin();
            // The stick is out of play for two seconds through HideActivateAgain.
            other.GetComponent<HideActivateAgain>().Hide();
            this.levelManager.ScoreProgress();
            Object.Destroy(Object.Instantiate<GameObject>(this.matchStickParticles, this.transform.position, Quaternion.identity), 3f);
        }
        else if (other.name == "UnFollow")
        {
            // Ends the run as a success: the camera and background stop, speed becomes 10, fever
            // ends and Succeded runs 0.7 seconds later.
            this.speed = 10f;
            this.environmentManager.player = null;
            Object.FindObjectOfType<BackGroundManager>().StopMoving();
            this.transform.GetChild(2).gameObject.SetActive(false);
            this.transform.GetChild(4).gameObject.SetActive(true);
            this.FinishFever();
            Object.FindObjectOfType<CameraFollow>().enabled = false;
            this.animator.SetBool("Break", true);
            this.Invoke("Succeded", 0.7f);
        }
        else
        {
            if (other.gameObject.tag != "Health")
                return;
            this.GetHelth();
            Object.Destroy(Object.Instantiate<GameObject>(this.heartCollectParticles, this.transform.position, Quaternion.identity), 3f);
            other.gameObject.SetActive(false);
        }
    }

    private void AnimateCoin()
    {
        GameObject newCoin = Object.Instantiate<GameObject>(this.coin, this.coinPos.transform.position, Quaternion.identity);
        newCoin.transform.parent = this.coinPos.transform;
        // The coin is parented to coinPos, then tweened to finalPos and destroyed on arrival.
        newCoin.transform.DOMove(this.finalPos.transform.position, 0.5f).OnComplete(() => Object.Destroy(newCoin));
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Perfect" || !this.perfect)
            return;
        // Leaving the Perfect zone re-arms perfect for the next zone.
        this.perfect = false;
    }

    private void GetHelth()
    {
        // The followHead collider is off for 0.1 seconds while the head refills, and ActiveAgain
        // turns it back on.
        if (this.followHead != null)
            this.followHead.GetComponent<CapsuleCollider2D>().enabled = false;
        this.parabolaControler.FollowParabola();
        for (int index = 0; index < this.matchStickParts.Length; ++index)
            this.matchStickParts[index].SetActive(true);
        if (Preferences.Instance.PlayerNo == 1)
        {
            this.resizeHead.transform.DOKill();
            // The zero-duration tween jumps the head to 16 and then shrinks it to 9.5 over two
            // seconds, restarting the shrink begun in StartRunning.
            this.resizeHead.transform.DOScale(16f, 0.0f).SetEase(Ease.Linear).OnComplete(() => this.resizeHead.transform.DOScale(9.5f, 2f).SetEase(Ease.Linear));
        }
        if (this.followHead == null)
            return;
        this.Invoke("ActiveAgain", 0.1f);
    }

    private void ActiveAgain() => this.followHead.GetComponent<CapsuleCollider2D>().enabled = true;

    public void GetPerfect()
    {
        this.feverManager.FeverProgress();
        GameObject perfectText = Object.Instantiate<GameObject>(this.txtPerfect, this.perfectPos.transform.position, Quaternion.identity);
        // With addPerfect set, the text reads X1, X2 and so on for consecutive calls; otherwise
        // the count resets to 1 and the prefab's own text is shown.
        if (this.addPerfect)
        {
            perfectText.GetComponent<Text>().text = "PERFECT X" + this.perfectAdCount;
            ++this.perfectAdCount;
        }
        else
            this.perfectAdCount = 1;
        perfectText.transform.parent = this.perfectPos.transform;
        perfectText.GetComponent<Text>().DOFade(0.0f, 1f).OnComplete(() => Object.Destroy(perfectText));
        GameObject particles = Object.Instantiate<GameObject>(this.perfectParticles, this.transform.position, Quaternion.identity);
        particles.transform.eulerAngles = new Vector3(-90f, 0.0f, 0.0f);
        Object.Destroy(particles, 3f);
    }

    public void Succeded()
    {
        this.runningFlame.SetActive(false);
        this.flame.SetActive(true);
        this.running = false;
        this.parabolaControler.Animation = false;
        this.transform.GetChild(4).gameObject.SetActive(false);
        this.celebrateParticles.SetActive(true);
        if (this.meltingParticles != null)
            this.meltingParticles.SetActive(false);
        // ShowSpinner sets GM.complete at once, so a later GameOver does nothing.
        this.GM.ShowSpinner();
        this.handi.GetComponent<Handi>().ActivatFalme();
        this.levelManager.LeveProgress((int) ((double) this.coveredDistance + (double) this.distanceTravelled));
        this.txtDistance.text = ((int) ((double) this.coveredDistance + (double) this.distanceTravelled)).ToString() + "m";
    }
}
