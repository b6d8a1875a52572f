/*
 * Subclass that keeps the base class's timed removal after 1.5 seconds unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class DeathEffect_Native : DeathEffect
{
	public override void  Start()
	{
		base.Start();
	}

}
