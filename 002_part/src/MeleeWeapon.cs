using UnityEngine;

[System.Serializable]
public class MeleeWeapon : Weapon
{
	public GameObject swingEffect;
	public GameObject swingEffectPosition;

	/// <summary>
	/// Spawns swingEffect at swingEffectPosition, or at the weapon itself when no position is set.
	/// It does nothing when swingEffect is unset.
	/// </summary>
	public virtual void TriggerEffect()
	{
		//spawn an effect
		if (swingEffect != null)
		{
			Transform effectPOS = (swingEffectPosition != null) ? swingEffectPosition.transform : transform;
			GameObject TempObj = (GameObject)GameObject.Instantiate(swingEffect, effectPOS.position, effectPOS.rotation);
		}
	}
}
