/*
 * Shows the chosen character on a selection screen. Swapping models destroys this object's
 * children, spawns the new model as a child at 1.5 scale with an idle loop, then reattaches any
 * remembered weapons. The right weapon goes straight onto the WeaponPOS transform, while the left
 * one waits 0.2 seconds before going onto WeaponPOS2. Weapon swaps made before any character
 * exists are neither applied nor remembered.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CharacterSelectModelDisplay : MonoBehaviour
{
	public AnimationClip idleAni;

	private GameObject CharacterModel;

	private GameObject WeaponModelRight;

	private GameObject WeaponModelLeft;

	/// <summary>
	/// Last prefab passed to SwapCharactorModel, so choosing the same character again skips the
	/// rebuild.
	/// </summary>
	private GameObject prevModel;
	
	public virtual void  SwapCharactorModel(GameObject newModel)
	{
		if (newModel != prevModel)
		{
			prevModel = newModel;
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			CharacterModel = (GameObject) Instantiate(newModel, transform.position, transform.rotation);
			CharacterModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			CharacterModel.transform.parent = transform;

			IdleAniLoop aniLoop = (IdleAniLoop) CharacterModel.AddComponent(typeof(IdleAniLoop));
			aniLoop.idleAnimation = idleAni;

			// Reapplies weapons stored by earlier swaps so a new character keeps them; the left
			// one appears only after the coroutine's delay.
			if (WeaponModelRight != null)
				SwapWeaponModelRight(WeaponModelRight);
			if (WeaponModelLeft != null)
				StartCoroutine(SwapWeaponModelLeft(WeaponModelLeft));
		}
		
	}
	
	public virtual void  SwapWeaponModelRight(GameObject newModel)
	{
		if (CharacterModel != null)
		{
			SetRight(newModel);
			// Any weapon already under the hand transform is destroyed first, so only the new one
			// stays attached.
			Transform rightHand = Helpers.FindTransform(CharacterModel.transform, "WeaponPOS");
			foreach (Transform child in rightHand)
			{
				Destroy(child.gameObject);
			}			
			GameObject newObject = (GameObject) Instantiate(newModel, rightHand.transform.position, rightHand.transform.rotation);
			newObject.transform.parent = rightHand.transform;
		}
	}
	
	public virtual IEnumerator SwapWeaponModelLeft(GameObject newModel)
	{
		yield return new WaitForSeconds(.2f);
		
		if (CharacterModel != null)
		{
			WeaponModelLeft = newModel;
			Transform leftHand = Helpers.FindTransform(CharacterModel.transform, "WeaponPOS2");
			foreach (Transform child in leftHand)
			{
				Destroy(child.gameObject);
			}
			GameObject newObject = (GameObject) Instantiate(newModel, leftHand.transform.position, leftHand.transform.rotation);
			newObject.transform.parent = leftHand.transform;
		}
	}
	
	private void  SetRight(GameObject model)
	{
		WeaponModelRight = model;
	}
}
