/*
 * Follows the selected player at the offset measured in Start, with height pinned at y 7.54.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public GameObject[] players;
    public Vector3 offset;
    private Camera cam;
    private GameObject player;

    private void Start()
    {
        // PlayerNo must be a valid index into players.
        player = players[Preferences.Instance.PlayerNo];
        offset = this.transform.position - player.transform.position;
        cam = GetComponent<Camera>();
    }

    void LateUpdate () {
        if (player)
        {
            transform.position = player.transform.position + offset;
            this.transform.position = new Vector3(this.transform.position.x,7.54f, this.transform.position.z);
        } 
	}

    /// <summary>
    /// Re-measures the offset from the current positions, keeping the present distance as the new
    /// follow distance.
    /// </summary>
    public void SetTarget()
    {
        offset = this.transform.position - player.transform.position;
    }
}
