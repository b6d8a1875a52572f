using UnityEngine;

public class ThrowingKnives : ProjectileWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// The Knife Thrower is listed as the preferred owner, as with the Sword.
		SetPrefCharacter( new string[]{"Knife Thrower"} );
	}
}
