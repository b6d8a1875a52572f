using UnityEngine;

public class Machete : MeleeWeapon
{
    //set the prefered owners
    new public void Awake()
	{
		// Two characters, Day Of The Dead and Lizard Lady, prefer the Machete.
		SetPrefCharacter( new string[]{"Day Of The Dead","Lizard Lady"} );
	}
}
