/*
 * Deactivates its own object when a 2D collider named "Head" enters its trigger.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Head")
        {
            gameObject.SetActive(false);
        }
    }
}
