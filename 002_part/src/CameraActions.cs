using UnityEngine;

/// <summary>
/// Sits on the main camera. MainPlayer looks it up on the object tagged "MainCamera" but calls
/// nothing on it.
/// </summary>
[System.Serializable]
public class CameraActions : MonoBehaviour
{
}
