/*
 * Destroys its game object destroyTime seconds after start, five by default.
 */
using UnityEngine;

public class SM_destroyThisTimed : MonoBehaviour {

	public float destroyTime;

	public SM_destroyThisTimed()
	{
		destroyTime = 5;
	}
	
	new void Start () {
		Destroy(gameObject,destroyTime);
	}
	
	new void Update () {
	
	}
}
