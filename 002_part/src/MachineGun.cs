/*
 * Rapid-fire weapon that registers Day Of The Dead as its preferred owner.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class MachineGun : RapidFireWeapon
{
	new public void Awake()
	{
		SetPrefCharacter( new string[]{"Day Of The Dead"} );
	}
}
