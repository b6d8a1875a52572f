/*
 * Melee weapon that declares no members of its own, keeping all MeleeWeapon behavior.
 */
using UnityEngine;

public class Barbell : MeleeWeapon
{

}
