/*
 * Exposes one public method that plays this object's attached audio source.
 */
using UnityEngine;

public class BarrelSwingAnimation : MonoBehaviour
{
    public void PlaySound()
    {
        audio.Play();
    }
}
