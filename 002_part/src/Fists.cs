/*
 * Melee weapon that declares no members, using MeleeWeapon behavior unchanged.
 */
using UnityEngine;

public class Fists : MeleeWeapon
{

}
