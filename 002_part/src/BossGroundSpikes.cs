/*
 * Starts the BossGroundSpikes animation at normal speed on Start; Update does nothing.
 */
using UnityEngine;

public class BossGroundSpikes : MonoBehaviour
{
    public BossGroundSpikes()
    {
        
    }
    
	new void Start ()
    {
        animation["BossGroundSpikes"].speed = 1;
        animation.Play("BossGroundSpikes");
	}
	
	new void Update ()
    {
	
	}
}
