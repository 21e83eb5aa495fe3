/*
 * Holds an ordered array of ad networks, a settable counter and a flag that reports true only on
 * its first read.
 */
using UnityEngine;

[System.Serializable]
public class AdSequence
{
    int count;
    public AdNetwork[] adSequence;

    [Tooltip("Ad Network to use in case admob and Unity ads cannot be shown.")]
    public bool skipFirst = true;

    bool isFirst = true;

    public bool IsFirst
    {
        get
        {
            // Reading this property clears the flag, so only the first read returns true and every
            // later read returns false.
            bool temp = isFirst;
            isFirst = false;
            return temp;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }
}
