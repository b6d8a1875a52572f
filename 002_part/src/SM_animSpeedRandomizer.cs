/*
 * Sets the default clip's playback speed at start to a random value between minSpeed and maxSpeed.
 */
using UnityEngine;

public class SM_animSpeedRandomizer : MonoBehaviour {

	public float minSpeed;
	public float maxSpeed;

	public SM_animSpeedRandomizer()
	{
		minSpeed = 0.7f;
		maxSpeed = 1.5f;
	}
	
	new void Start () {
		animation[animation.clip.name].speed = Random.Range(minSpeed,maxSpeed);
	}
}
