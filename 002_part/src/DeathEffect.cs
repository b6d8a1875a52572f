/*
 * Removes its game object 1.5 seconds after the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class DeathEffect : MonoBehaviour
{
	public virtual void Start()
	{
		Destroy(gameObject, 1.5f);
	}
}
