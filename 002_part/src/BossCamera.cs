/*
 * Runs a boss cutscene camera. Each show method calls InitCamera, which stops the game, hides the
 * main camera and enables this one, then tweens this object from the first path point to the
 * second. On completion iTween calls EndCamera, which resumes the game and restores the main
 * camera after one second.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class BossCamera : MonoBehaviour 
{
	public GameObject[] CameraPathTaunt;
	public GameObject[] CameraPathDeath;
	GameObject MasterCam;

	GameObject TheGameMaster;

	public virtual void Start()
	{
		// Stays off until a show method runs InitCamera.
		camera.enabled = false;
	}

	public virtual void InitCamera()
	{
		//So they get the game master FIRST
		if(TheGameMaster == null || MasterCam == null)
		{
			TheGameMaster = GameObject.FindWithTag("Game Master");
			MasterCam = GameObject.FindWithTag("MainCamera");
		}
		TheGameMaster.SendMessage("StopGame");
		MasterCam.SetActive(false);
		camera.enabled = true;
	}

	public virtual void CameraShowTaunt()
	{
		InitCamera();
		transform.position = CameraPathTaunt[0].transform.position;
		iTween.MoveTo(gameObject,iTween.Hash("position",CameraPathTaunt[1].transform, "time", 3.0, "islocal", false, "easetype", "easeOutQuad"
			,"oncomplete", "EndCamera", "oncompletetarget", gameObject));
	}

	public virtual void CameraShowDeath(float timeAmount, float delayAmount, string easeType)
	{
		// An empty ease type falls back to easeOutQuad; null passes through unchanged.
		easeType = easeType == string.Empty ? "easeOutQuad" : easeType;

		InitCamera();
		transform.position = CameraPathDeath[0].transform.position;
		iTween.MoveTo(gameObject,iTween.Hash("position",CameraPathDeath[1].transform, "time", timeAmount, "delay", delayAmount, "islocal", false, "easetype", easeType
			,"oncomplete", "EndCamera", "oncompletetarget", gameObject));
	}

	public virtual IEnumerator EndCamera()
	{
		yield return new WaitForSeconds(1);
		TheGameMaster.SendMessage("ResumeGame");
		MasterCam.SetActive(true);
		camera.enabled = false;
	} 
}
