/*
 * Native enemy type that adds nothing to NativeAI.
 */
using UnityEngine;

[System.Serializable]
public class DayOfDead : NativeAI
{
}
