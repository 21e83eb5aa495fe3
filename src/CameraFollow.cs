/*
 * Smoothly follows the selected player's x and z at the point (5, 5, -10) in its local space,
 * keeping camera height unchanged; smoothTime sets the lag.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform[] players;

    private Transform target;
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;

    private void Start()
    {
        target = players[Preferences.Instance.PlayerNo];
    }
    void Update()
    {
        if (!target)
            return;

        Vector3 targetPos = target.TransformPoint(new Vector3(5f, 5f, -10));
        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(targetPos.x, transform.position.y, targetPos.z), ref velocity, smoothTime);
    }
}
