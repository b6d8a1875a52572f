/*
 * A follow marker that destroys itself once the target given through SetTarget has been destroyed.
 */
using UnityEngine;


[System.Serializable]
public class HUDSpawnerMarker : HUDFollow {


	private bool TargetIsSet;

	public override void Update()
	{
		base.Update();

		if(TargetIsSet && target == null)
			Destroy(gameObject);
	}

	public virtual void SetTarget(GameObject obj)
	{
		target = obj.transform;
		TargetIsSet = true;
	}
}
