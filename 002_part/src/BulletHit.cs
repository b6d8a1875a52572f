/*
 * Removes its game object 0.3 seconds after the component starts.
 */
using System;
using UnityEngine;

[Serializable]
class BulletHit : MonoBehaviour
{
	public virtual void Start()
	{
		Destroy(gameObject, .3f);
	}

}
