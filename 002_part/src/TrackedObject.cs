/*
 * Serializable name and count pair, whose name starts empty rather than null.
 */
using UnityEngine;

[System.Serializable]
public class TrackedObject
{
    public string name;
    public int amount;

    public TrackedObject()
    {
        name = string.Empty;
    }
}
