/*
 * Ends the run when this GameOver-tagged trigger meets a Base collider; input is switched off on
 * each such hit, but only the first hit calls Player.FarwardDeath or Player.Death, chosen by the
 * other collider's name.
 */
using UnityEngine;

public class GameOverTrigger : MonoBehaviour
{
    public InputController inputControler;
    private bool over;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (this.gameObject.tag != "GameOver" || collision.tag != "Base")
            return;
        this.inputControler.gameObject.SetActive(false);
        if (this.over)
            return;
        this.over = true;
        if (collision.name == "GameOver")
        {
            this.GetComponentInParent<Player>().FarwardDeath();
        }
        else
        {
            this.GetComponentInParent<Player>().Death();
        }
    }
}
