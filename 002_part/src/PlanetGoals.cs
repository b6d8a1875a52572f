/*
 * Serializable holder for two arrays of goal objects, main and side.
 */
using UnityEngine;

[System.Serializable]
public class PlanetGoals
{
    public GameObject[] MainGoals;
    public GameObject[] SideGoals;
}
