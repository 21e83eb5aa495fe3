/*
 * Sets up the level-end object. Start shows one random ending and takes the home sprite from the
 * current background; the trigger then snaps this object to the first Base piece that reaches it
 * and destroys every later one.
 */
using UnityEngine;

public class Handi : MonoBehaviour
{
    public GameObject[] endings;
    public SpriteRenderer home;
    public Sprite[] homeSprites;
    private bool once;
    public int randomNumber;
    private float yAxis;
    private bool over;

    private void Start()
    {
        // The integer Random.Range excludes its upper bound, so randomNumber is 0, 1 or 2, and the
        // loop below enables only the ending with that index.
        this.randomNumber = Random.Range(0, 3);
        for (int index = 0; index < this.endings.Length; ++index)
        {
            if (this.randomNumber == index)
                this.endings[index].SetActive(true);
            else
                this.endings[index].SetActive(false);
        }
        this.home.sprite = this.homeSprites[Preferences.Instance.BackGroundCount];
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Base pieces named GameOver are ignored.
        if (other.tag != "Base" || other.name == "GameOver")
            return;
        if (!this.once)
        {
            // Once retagged Last, Player only colours this piece on contact and no longer passes
            // it to CalculateDistance.
            other.tag = "Last";
            other.transform.GetChild(3).gameObject.SetActive(false);
            other.transform.GetChild(2).gameObject.SetActive(false);
            this.once = true;
            this.yAxis = other.transform.localPosition.y;
            // The truncated local y picks one of three heights; e.g. y 1.4 truncates to 1 and
            // gives 7.67. Any other value leaves the position unchanged.
            if ((int) this.yAxis == 1)
                this.transform.localPosition = new Vector3(other.transform.position.x, 7.67f, 0.0f);
            else if ((int) this.yAxis == 0)
                this.transform.localPosition = new Vector3(other.transform.position.x, 6.67f, 0.0f);
            else if ((int) this.yAxis == -1)
                this.transform.localPosition = new Vector3(other.transform.position.x, 5.68f, 0.0f);
            Object.FindObjectOfType<EnvironmentManager>().reposition = false;
        }
        else
            Object.Destroy(other.gameObject);
    }

    /// <summary>
    /// Uses the randomNumber chosen in Start and turns on the first child of that ending.
    /// </summary>
    public void ActivatFalme() => this.endings[this.randomNumber].transform.GetChild(0).gameObject.SetActive(true);
}
