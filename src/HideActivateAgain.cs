/*
 * Takes a pickup out of play for a while: Hide turns off its collider and first child, and Active
 * restores both two seconds later unless the GameManager reports over or complete.
 */
using UnityEngine;

public class HideActivateAgain : MonoBehaviour
{
    private GameManager GM;

    private void Start() => this.GM = Object.FindObjectOfType<GameManager>();

    public void Hide()
    {
        this.GetComponent<BoxCollider2D>().enabled = false;
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.Invoke("Active", 2f);
    }

    public void Active()
    {
        if (this.GM.over || this.GM.complete)
            return;
        this.transform.GetChild(0).gameObject.SetActive(true);
        this.GetComponent<BoxCollider2D>().enabled = true;
    }
}
