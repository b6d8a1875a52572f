using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the barrels, fuel and hint crates: takes damage until its health is gone, then blows
/// up once, damaging everything within ExplosionRadius, recording TrackRefName and removing
/// itself.
/// </summary>
[Serializable]
public class Explosive : MonoBehaviour
{
	public string TrackRefName = "Explosive";
	public float MaxHealth = 100;
	public float CurHealth = 100;
	public bool isDead = false;
	
	public GameObject ExplosionEffect;
	public float ExplosionRadius = 10;
	public float ExplosionDamage = 50;

	public virtual void Start()
	{
		
	}

	public virtual void Update()
	{
		// Catches health taken away other than through InflictDamage.
		if (CurHealth <= 0 && !isDead)
			StartCoroutine(DestroyIt());
	}

	public virtual void InflictDamage(DamageInfo damageInfo)
	{
		if (!isDead)
		{
			CurHealth = CurHealth - damageInfo.DamageAmount;
			
			if (CurHealth <= 0)
			{
				CurHealth = 0;
				StartCoroutine(DestroyIt());
			}
		}
	}

	/// <summary>
	/// isDead is set before anything else, so later calls, including hits from the chain of
	/// explosions this one starts, do nothing.
	/// </summary>
	public virtual IEnumerator DestroyIt()
	{
		if (!isDead)
		{
			isDead = true;
			
			if (ExplosionEffect != null)
				Instantiate(ExplosionEffect, transform.position, transform.rotation);
			
			DealDamage();
			
			// Track Goal
			GoalTracker.Track(TrackRefName, gameObject);
			
			Destroy(gameObject);
		}
		
		yield break;
	}

	/// <summary>
	/// Sends ExplosionDamage to every other collider within ExplosionRadius; receivers without
	/// InflictDamage are ignored. The damage source is TrackRefName.
	/// </summary>
	public virtual void DealDamage()
	{
		Collider[] objectsAround = Physics.OverlapSphere(transform.position, ExplosionRadius);
		foreach (Collider objectAround in objectsAround)
		{
			if (objectAround.gameObject != gameObject)
			{
				DamageInfo damageInfo = new DamageInfo();
				damageInfo.DamageAmount = ExplosionDamage;
				damageInfo.WeaponRefName = TrackRefName;
				objectAround.gameObject.SendMessage("InflictDamage", damageInfo, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		
	}

	public virtual void Main()
	{
		
	}
}
