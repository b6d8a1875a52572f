using UnityEngine;

public class PieThrower : ProjectileWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// The Clown is listed as the PieThrower's only preferred owner.
		SetPrefCharacter( new string[]{"Clown"} );
	}
}
