/*
 * Explosive that does nothing on start and runs the inherited DestroyIt coroutine as soon as an
 * object tagged Player enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ExplosiveBarrelBoss : Explosive
{
	public GameObject GasLeakEffect;
	public float AmountOfTimeBeforeLeakBlows = 5;
	private float countStart;
	public override void Start()
	{

	}

	public override void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			StartCoroutine(DestroyIt());
		}
	}

	public override void Main()
	{
		
	}
}
