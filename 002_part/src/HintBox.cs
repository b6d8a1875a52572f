/*
 * Explosive crate that registers a HUD objective marker for itself at start. Each frame it changes
 * the crate path's texture to match how many tracked crates have been collected.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class HintBox : Explosive
{
	public GameObject HUD_IndicatorObject;
	public GameObject cratePath;
	public Texture[] crateTextures;
	/// <summary>
	/// Collected count read from GoalTracker, which also serves as the index into crateTextures.
	/// </summary>
	private int createsCollected = 0;

	public override void Start()
	{
		GameObject markers = GameObject.FindWithTag("HUD Objective Markers");

		if (markers != null && HUD_IndicatorObject != null)
		{
			GameObject spawnerHUD = (GameObject)Instantiate(HUD_IndicatorObject, Vector3.zero, Quaternion.identity);
			HUDSpawnerMarker spawnerMarker = (HUDSpawnerMarker) spawnerHUD.GetComponent("HUDSpawnerMarker");

			spawnerMarker.SetTarget(gameObject);
			spawnerHUD.transform.parent = markers.transform;
		}
		else
			Debug.LogWarning("Players Objective Marker Object Not Found!");
	}

	public override void Update()
	{
		base.Update();
		// Polling stops once the count reaches the last texture index. For example, with 4
		// textures it keeps updating while the count is below 3, and texture 3 is applied on the
		// frame the count reaches 3.
		if (createsCollected < crateTextures.Length-1) {
			createsCollected = GoalTracker.GetTrackedObject(TrackRefName).amount;
			cratePath.renderer.material.mainTexture = crateTextures[createsCollected];
		}
	}
	
	public override void Main()
	{

	}
}
