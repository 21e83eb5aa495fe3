using UnityEngine;

/// <summary>
/// Moves this object along a parabola from the first to the last child of ParabolaRoot; the middle
/// child sets the arc's height. The points are read in world space each frame, so the path moves
/// with them.
/// </summary>
public class ParabolaController : MonoBehaviour
{
    public GameObject ParabolaRoot;
    // Units per second along the straight line from start to end.
    public float Speed = 1f;
    public bool Animation;
    private float animationTime;

    public void FollowParabola()
    {
        this.animationTime = 0.0f;
        this.Animation = true;
        this.transform.position = this.ParabolaRoot.transform.GetChild(0).position;
    }

    private void Update()
    {
        if (!this.Animation)
            return;
        Transform root = this.ParabolaRoot.transform;
        Vector3 start = root.GetChild(0).position;
        Vector3 end = root.GetChild(root.childCount - 1).position;
        float height = root.GetChild(1).position.y - (start.y + end.y) / 2f;
        this.animationTime += this.Speed * Time.deltaTime / Vector2.Distance(start, end);
        // Stops on the end point.
        if (this.animationTime >= 1f)
        {
            this.animationTime = 1f;
            this.Animation = false;
        }
        this.transform.position = MathParabola.Parabola(start, end, height, this.animationTime);
    }
}
