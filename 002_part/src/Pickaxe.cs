using UnityEngine;

public class Pickaxe : MeleeWeapon
{
     //set the prefered owners
    new public void Awake()
	{
		// The Miner is the only preferred owner listed for this weapon.
		SetPrefCharacter( new string[]{"Miner"} );
	}
}
