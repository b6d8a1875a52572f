/*
 * Barrel that starts leaking gas once health falls to half of maximum. After
 * AmountOfTimeBeforeLeakBlows seconds of leaking, it runs the inherited DestroyIt coroutine.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ExplosiveBarrel : Explosive
{
	public GameObject GasLeakEffect;
	public float AmountOfTimeBeforeLeakBlows = 5;
	private float countStart;

	public override void Start()
	{
		GasLeakEffect.SetActive(false);
	}

	public override void Update()
	{
		bool checkIt = true;
		
		if (!GasLeakEffect.activeSelf)
		{
			if (CurHealth <= (MaxHealth * .5f))
			{
				GasLeakEffect.SetActive(true);
				// Marks when the leak began. For example, a leak at t=10 with the default of 5
				// blows at t=15.
				countStart = Time.time;
			}
		}

		if (GasLeakEffect.activeSelf == checkIt)
		{
			if (!isDead)
			{
				var elapsedTime = Time.time - countStart;

				if (elapsedTime >= AmountOfTimeBeforeLeakBlows)
				{
					StartCoroutine(DestroyIt());
				}
			}
		}

		base.Update();
	}

	public override void Main()
	{
		
	}
}
