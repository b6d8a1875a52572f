/*
 * Carny enemy type with no behaviour beyond CarnyAI.
 */
using UnityEngine;

[System.Serializable]
public class FireBreather : CarnyAI
{
}
