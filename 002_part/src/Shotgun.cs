using UnityEngine;

public class Shotgun : ProjectileWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// The Cowboy is listed as the Shotgun's preferred owner.
		SetPrefCharacter( new string[]{"Cowboy"} );
	}
}
