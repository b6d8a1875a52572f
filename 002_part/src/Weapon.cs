using UnityEngine;

/// <summary>
/// Data a held weapon gives its character: the attack clip, timing, reach and damage, how the
/// character moves while attacking, and which characters prefer it. The character reads these
/// and sets isAttacking while an attack runs.
/// </summary>
[System.Serializable]
public class Weapon : MonoBehaviour
{
	// Goals and damage sources use this name, for example "Shotgun_Native".
	public string ReferenceName = "null";
	public Texture HudIcon;

	//Attack
	public AnimationClip AttackAnimation;
	public float AttackAnimationSpeed = 1.0f;
	public float AttackDelay = 0.5f;
	public float AttackDistance = 5;
	public float DamageAmount = 10;
	public GameObject HitEffect;
	// Given to whatever this weapon kills, in place of its own death clip.
	public AnimationClip DeathAnimationOverride;
	// Seconds the shoot clip keeps playing after the attack is released.
	public float StopAniAfterTime = 0.3f;

	//Movement while attacking
	public bool StopWhileAttacking;
	public bool SlowDownWhileAttacking;
	public float SlowDownAmount = 0.25f;
	public bool ForceMovementWhileAttacking;
	public Vector2 ForceMovementDirection;

	public bool isAttacking = false;

	// Names the characters' model names start with; empty unless a weapon sets them in its Awake.
	protected string[] PrefCharacters = new string[0];

	public virtual void Start()
	{
		
	}

	//set the prefered owners
	public virtual void SetPrefCharacter(string[] characters)
	{
		PrefCharacters = characters;
	}

	public virtual string[] GetPrefCharacter()
	{
		return PrefCharacters;
	}
}
