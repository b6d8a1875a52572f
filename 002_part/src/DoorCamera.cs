using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Camera set up looking at the boss doors. CameraShow stops the game and shows its view in place
/// of the main camera, holds it for ShowTime seconds in all (EndCamera holds the last second), then
/// gives control back.
/// </summary>
[Serializable]
public class DoorCamera : BossCamera 
{
	// Long enough to see the lock go at 1 s and the doors start at 1.5 s.
	public float ShowTime = 3;

	public virtual void CameraShow()
	{
		InitCamera();
		StartCoroutine(HoldCamera());
	}

	public virtual IEnumerator HoldCamera()
	{
		yield return new WaitForSeconds(ShowTime - 1);
		yield return StartCoroutine(EndCamera());
	} 
}
