/*
 * Projectile weapon whose Awake sets Miner and Lizard Lady as preferred owners.
 */
using UnityEngine;

public class Metal15 : ProjectileWeapon
{
    new public void Awake()
	{
		SetPrefCharacter( new string[]{"Miner","Lizard Lady"} );
	}

}
