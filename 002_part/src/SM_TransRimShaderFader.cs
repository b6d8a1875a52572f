/*
 * Lowers the material's _AllPower from startStr each frame, so it reaches zero after 1/speed
 * seconds, a third of a second with the defaults.
 */
using UnityEngine;

public class SM_TransRimShaderFader : MonoBehaviour {

	public float startStr;
	public float speed;
	private float timeGoes;
	private float currStr;

	public SM_TransRimShaderFader()
	{
        startStr = 2;
        speed = 3;
	}
	
	new void Update () {
		timeGoes += Time.deltaTime * speed * startStr;
		currStr = startStr - timeGoes;
		renderer.material.SetFloat ("_AllPower",currStr );
	}
}
