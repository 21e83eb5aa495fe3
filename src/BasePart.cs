/*
 * Holds an inspector-set integer, baseNumber, on a scene object.
 */
using UnityEngine;

public class BasePart : MonoBehaviour
{
    public int baseNumber;
}
