/*
 * Turns pointer presses into at most one AlignBasePart call each, skipped while fever or first is
 * set.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    public EnvironmentManager environmentManager;
    public bool fever;
    public bool over;
    private bool done;
    private bool click = true;
    public bool first;

    private void Start()
    {
        // On level 0, first starts true, so aligning is blocked until Player clears it at a
        // Perfect zone.
        if (Preferences.Instance.Level != 0)
            return;
        this.first = true;
    }

    public void OnPointerDown(bool doNow)
    {
        if (this.over)
            return;
        this.done = doNow;
        if (!doNow)
            this.click = true;
        // A false call only re-arms click, and a true call aligns only if re-armed, so one press
        // yields one align.
        if (!this.done || !this.click)
            return;
        this.click = false;
        this.AlignBasePart();
    }

    private void AlignBasePart()
    {
        if (this.fever || this.first)
            return;
        this.environmentManager.AlignBasePart();
        // On level 0, first is set again after each align, so every tutorial align needs another
        // Perfect hit.
        if (Preferences.Instance.Level != 0)
            return;
        this.first = true;
    }
}
