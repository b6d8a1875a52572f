using UnityEngine;

public class Tommy : ProjectileWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// The Acrobat is listed as the Tommy's only preferred owner.
		SetPrefCharacter( new string[]{"Acrobat"} );
	}
}
