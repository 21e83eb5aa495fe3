/*
 * Scrolls one background layer and treats its children as backgrounds that unlock in turn. Update
 * moves the layer along moveDirection and, once its local x is at or below finalDestination, jumps
 * it back to initialDestination so it loops. Start collects the children in order;
 * ShowUpdatedObjects shows the first BackUpdateValue of them, and UpdateBackGround reveals the
 * newest one with a fade and shrink.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ObjectMovment : MonoBehaviour
{
    public Vector2 moveDirection;
    public bool move = true;
    public float speed = 1f;
    public float finalDestination;
    public float initialDestination;
    public List<GameObject> updatBackGrounds;
    public int totalChild;

    private void Start()
    {
        // A layer named Mid takes its speed from Preferences.MidLayer, which LevelManager scales.
        if (this.gameObject.name == "Mid")
            this.speed = Preferences.Instance.MidLayer;
        // Invoke runs the method only after Start returns, so the list filled below is ready by
        // then.
        this.Invoke("ShowUpdatedObjects", 0.01f);
        this.totalChild = this.transform.childCount;
        for (int index = 0; index < this.totalChild; ++index)
            this.updatBackGrounds.Add(this.transform.GetChild(index).gameObject);
    }

    public void ShowUpdatedObjects()
    {
        for (int index = 0; index < this.totalChild; ++index)
        {
            if (index < Preferences.Instance.BackUpdateValue)
                this.updatBackGrounds[index].gameObject.SetActive(true);
            else
                this.updatBackGrounds[index].gameObject.SetActive(false);
        }
    }

    public void UpdateBackGround()
    {
        // BackUpdateValue is used as a 1-based count here, so it must lie between 1 and the number
        // of children.
        this.updatBackGrounds[Preferences.Instance.BackUpdateValue - 1].SetActive(true);
        this.updatBackGrounds[Preferences.Instance.BackUpdateValue - 1].gameObject.transform.DOScale(5f, 0.0f);
        // The zero-duration scale and fade set scale 5 and alpha 0 at once; OnComplete then tweens
        // to full opacity and scale 1 over three seconds.
        this.updatBackGrounds[Preferences.Instance.BackUpdateValue - 1].gameObject.GetComponent<SpriteRenderer>().DOFade(0.0f, 0.0f).OnComplete(() =>
        {
            this.updatBackGrounds[Preferences.Instance.BackUpdateValue - 1].gameObject.GetComponent<SpriteRenderer>().DOFade(1f, 3f);
            this.updatBackGrounds[Preferences.Instance.BackUpdateValue - 1].gameObject.transform.DOScale(1f, 3f);
        });
    }

    private void Update()
    {
        if (!this.move)
            return;
        this.transform.Translate(this.moveDirection * this.speed * Time.deltaTime);
        if (this.transform.localPosition.x > this.finalDestination)
            return;
        this.transform.localPosition = new Vector2(this.initialDestination, this.transform.localPosition.y);
    }
}
