using UnityEngine;

public class Sword : MeleeWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// The Knife Thrower is listed as the Sword's sole preferred owner.
		SetPrefCharacter( new string[]{"Knife Thrower"} );
	}
}
