/*
 * Destroys its own game object once time seconds pass after Start runs.
 */
using UnityEngine;

[System.Serializable]
public class AutoDestroy : MonoBehaviour
{
    public float time;

    public virtual void Start()
    {
        Destroy(gameObject, time);
    }
}
