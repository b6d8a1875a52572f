/*
 * Plays the audio of the spike at index num in SpikeArray.
 */
using UnityEngine;

public class GroundSpikeAnimation : MonoBehaviour
{
    public GameObject[] SpikeArray;
    public void PlaySound(int num)
    {
        SpikeArray[num].audio.Play();
    }
}
