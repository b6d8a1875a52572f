/*
 * Keeps its game object alive across scene loads from Awake onward.
 */
using UnityEngine;

[System.Serializable]
public class Stats : MonoBehaviour
{
    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
