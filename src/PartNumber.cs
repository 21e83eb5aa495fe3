/*
 * Sets up a base piece when it spawns: child 0 takes the current background's sprite, the perfect
 * marker shifts right by PerfectXValue, and child 3 is shown or hidden at random.
 */
using UnityEngine;

public class PartNumber : MonoBehaviour
{
    public float partNumber;
    public int alignNumber;
    public GameObject perfect;
    public Sprite[] meshSprites;
    public int randomNumber;
    public int heartNumber;

    private void Start()
    {
        this.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = this.meshSprites[Preferences.Instance.BackGroundCount];
        this.perfect.transform.localPosition = new Vector2(this.perfect.transform.localPosition.x + Preferences.Instance.PerfectXValue, this.perfect.transform.localPosition.y);
        // The integer range gives 0 or 1, with equal odds of hiding or showing child 3.
        this.randomNumber = Random.Range(0, 2);
        this.HideActivate();
    }

    public void HideActivate()
    {
        if (this.randomNumber == 0)
            this.transform.GetChild(3).gameObject.SetActive(false);
        else if (this.randomNumber == 1)
            this.transform.GetChild(3).gameObject.SetActive(true);
        // heartNumber 1 replaces child 3 with child 4 whatever the random pick was; any other
        // value hides child 4.
        if (this.heartNumber == 1)
        {
            this.transform.GetChild(3).gameObject.SetActive(false);
            this.transform.GetChild(4).gameObject.SetActive(true);
        }
        else
            this.transform.GetChild(4).gameObject.SetActive(false);
    }
}
