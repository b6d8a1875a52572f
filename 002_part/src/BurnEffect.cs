/*
 * Applies damage over time to the parent object. Once the timer is running, it sends an
 * InflictDamage message about once per second. On the third tick it stops the child particle
 * emitter, and on the fourth tick it destroys itself.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BurnEffect : MonoBehaviour
{
	public float BurnDamageAmount = 1;

	private GameObject burningObject;
	private bool StartTimer = false;
	private float BurnTimer;
	/// <summary>
	/// Built once in Start and reused for every tick, tagged with the weapon name Burn.
	/// </summary>
	private DamageInfo damageInfo;
	private int count;

	public virtual void Start()
	{
		this.damageInfo = new DamageInfo();
		this.damageInfo.DamageAmount = BurnDamageAmount;
		this.damageInfo.WeaponRefName = "Burn";

		// With no parent there is nothing to burn, so the timer never starts and Update does
		// nothing.
		if (transform.parent)
		{
			burningObject = transform.parent.gameObject;

			//those enemies will burn for about 3-4 seconds in total
			StartCoroutine(Burn());
		}
	}

	public virtual IEnumerator Burn()
	{
		this.BurnTimer = Time.time;
		this.count = 0;
		this.StartTimer = true;
		yield break;
	}
	public virtual void Update()
	{
		if (StartTimer)
		{
			// The strict greater-than check spaces ticks just over a second apart. For example,
			// starting at t=2.0 gives four damage messages near t=3, 4, 5 and 6.
			if (Time.time > (BurnTimer + 1))
			{
				BurnTimer = Time.time;
				burningObject.SendMessage("InflictDamage", this.damageInfo, SendMessageOptions.DontRequireReceiver);

				this.count = this.count + 1;
				if (count == 3)
				{
					//fade out fire after 3 seconds of burn
					((ParticleEmitter) gameObject.GetComponentInChildren(typeof(ParticleEmitter))).emit = false;	
				}
				else if (count == 4)
				{
					StartTimer = false;
					Destroy(gameObject);
				}
			}

		}
	}

}
