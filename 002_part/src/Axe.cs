using UnityEngine;

public class Axe : MeleeWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// These three characters are listed as the Axe's preferred owners.
		SetPrefCharacter( new string[]{"Cowboy","Western","Clown"} );
	}
}
