using UnityEngine;

public class Cutlass : MeleeWeapon
{
     //set the prefered owners
    new public void Awake()
	{
		// The Tattooed Man is the only preferred owner listed for the Cutlass.
		SetPrefCharacter( new string[]{"Tattooed Man"} );
	}
}
