using UnityEngine;

public class Wood47 : ProjectileWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// Cowboy, Western and HunterOutfit are listed as preferred owners.
		SetPrefCharacter( new string[]{"Cowboy","Western","HunterOutfit"} );
	}
}
