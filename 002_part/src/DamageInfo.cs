/// <summary>
/// What a hit carries to an InflictDamage receiver: how much damage, and the reference name of
/// whatever dealt it, which receivers keep for goals keyed by damage source.
/// </summary>
[System.Serializable]
public class DamageInfo
{
	public float DamageAmount;
	public string WeaponRefName;

	public DamageInfo()
	{
		// "null" is the game's mark for an unknown source, the same default receivers hold before
		// their first hit.
		WeaponRefName = "null";
	}
}
