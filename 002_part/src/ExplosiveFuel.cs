/*
 * Explosive whose gas leak effect is hidden at start and switched on once health falls to half of
 * maximum. All other behaviour comes from the Explosive base class.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ExplosiveFuel : Explosive
{
	public GameObject GasLeakEffect;
	public int AddSecondsToTimer = 10;

	public override void Start()
	{
		GasLeakEffect.SetActive(false);
	}

	public override void Update()
	{
		if (!GasLeakEffect.activeSelf)
		{
			if (CurHealth <= (MaxHealth * .5f))
			{
				GasLeakEffect.SetActive(true);
			}
		}

		base.Update();
		
	}
	
	public override void DealDamage()
	{
		base.DealDamage();
	}

	public override void Main()
	{
		
	}
}
