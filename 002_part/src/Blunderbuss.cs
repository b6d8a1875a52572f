/*
 * Projectile weapon whose Awake registers Tattooed Man as its preferred owner.
 */
using UnityEngine;

public class Blunderbuss : ProjectileWeapon
{
    new public void Awake()
	{
		SetPrefCharacter( new string[]{"Tattooed Man"} );
	}
}
