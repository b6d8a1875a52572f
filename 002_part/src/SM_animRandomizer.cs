/*
 * Plays a random clip from animList at a random speed between minSpeed and maxSpeed.
 */
using UnityEngine;

public class SM_animRandomizer : MonoBehaviour {

	public AnimationClip[] animList;
	public AnimationClip actualAnim;
	public float minSpeed;
	public float maxSpeed;

	public SM_animRandomizer()
	{
		minSpeed = 0.7f;
		maxSpeed = 1.5f;
	}
	
	new void Start () {
		// The integer overload excludes its max, so the index runs from 0 to Length-1.
		float temp = Mathf.Round(Random.Range(0,animList.Length));
		actualAnim = animList[(int)temp];
		animation.Play(actualAnim.name);
		animation[actualAnim.name].speed = Random.Range(minSpeed,maxSpeed);
	}
}
