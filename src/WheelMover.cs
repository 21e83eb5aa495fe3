/*
 * Spins its object each frame by turnSpeed times direction degrees about every selected axis, and
 * more than one axis may be selected. The step is not scaled by Time.deltaTime, so the spin rate
 * follows the frame rate.
 */
using UnityEngine;

public class WheelMover : MonoBehaviour
{
    [Header("Select any of rotation axis")]
    public bool X;
    public bool Y;
    public bool Z;
    public float turnSpeed = 10f;
    public float direction = 1f;

    private void Start()
    {
    }

    private void Update()
    {
        if (this.X)
            this.transform.Rotate(this.turnSpeed * this.direction, 0.0f, 0.0f);
        if (this.Y)
            this.transform.Rotate(0.0f, this.turnSpeed * this.direction, 0.0f);
        if (!this.Z)
            return;
        this.transform.Rotate(0.0f, 0.0f, this.turnSpeed * this.direction);
    }
}
