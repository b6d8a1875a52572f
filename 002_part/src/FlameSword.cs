/// <summary>
/// Melee weapon with no members of its own beyond MeleeWeapon.
/// </summary>
public class FlameSword : MeleeWeapon
{
	
}
