/*
 * Drives a physics character that stands on a FauxGravityBody. Start spawns the model, registers
 * animation clips under fixed names, creates anchor objects for launching and aiming, and equips a
 * weapon. Each FixedUpdate runs Movement, then Attack, then clears the hit flag once hitDelay has
 * passed, and then calls the base step. Movement turns MovementX, MovementY and RotationX, which
 * callers set through the setters, into relative forces and animation cross-fades. Attack copies
 * the equipped Weapon's flags into the force fields that Movement reads on the next step. The clip
 * names "walk", "run", "strafeLeft", "shoot", "melee", "damage" and "death" are the keys shared by
 * every method that touches the animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(AudioSource))]
public class CharacterClass : FauxGravityBody
{
	/// <summary>
	/// Chooses which weapon prefab SetWeapon spawns and which branch Attack, TriggerAttack and
	/// TriggerWeaponEffect take. ToggleWeapon swaps between the two values.
	/// </summary>
	[Serializable]
	public enum AttackType
	{
		Melee,
		Shooting,
	}
	
	/// <summary>
	/// Holds the prefab until Start runs. Start then replaces it with the spawned instance parented
	/// to this character, so afterwards every animation call goes to that instance.
	/// </summary>
	public GameObject MainModel = null;
	public Vector3 ModelOffset = new Vector3(0, -2.0f, 0);
	
	public AnimationClip walkAnimation = null;
	public AnimationClip runAnimation = null;
	public AnimationClip idleAnimation = null;
	public AnimationClip strafeLeftAnimation = null;
	public AnimationClip strafeRightAnimation = null;
	public AnimationClip damageTakenAnimation = null;
	public AnimationClip deathAnimation = null;
	
	/// <summary>
	/// Movement multiplies the walk and run values by MovementY, so clip speed follows the input,
	/// and negative input plays the clip backward.
	/// </summary>
	public float walkAniSpeedMultiplier = 1.0f;
	public float runAniSpeedMultiplier = 1.0f;
	public float idleAniSpeed = 1.0f;
	public float strafeLeftAniSpeedMultiplier = 1.0f;
	public float strafeRightAniSpeedMultiplier = 1.0f;
	public float damageTakenAniSpeed = 1.0f;
	public float deathAniSpeed = 1.0f;
	
	public CharacterClass.AttackType CurAttackType = AttackType.Melee;
	public bool isAttacking = false;
	
	public GameObject MeleeWeapon = null;
	public GameObject GunWeapon = null;
	
	/// <summary>
	/// Only ToggleWeapon checks this. SetWeaponMode switches weapons even while it is set.
	/// </summary>
	public bool WeaponLocked = false;
	
	public bool isDead = false;
	
	/// <summary>
	/// InflictDamage clamps CurHealth at 0 and Heal clamps it at MaxHealth. GetHpPercent divides
	/// the two, so 25 of 100 gives 0.25.
	/// </summary>
	public float MaxHealth = 100;
	public float CurHealth = 100;
	
	/// <summary>
	/// Force applied per unit of input on each physics step, along the local forward and sideways
	/// axes.
	/// </summary>
	public float AccelAmount = 50;
	
	/// <summary>
	/// Change this through SetMaxVelocity so that sqrMaxVelocity stays matched to it.
	/// </summary>
	public float MaxVelocity = 10;
	protected float MovementX;
	protected float MovementY;
	protected float RotationX;
	
	/// <summary>
	/// Local offsets from the character to the anchors built in Start. The rotation vectors are
	/// Euler angles in degrees.
	/// </summary>
	protected Vector3 MissileLaunchPOS_position = new Vector3(1.3f,3.5f,6);
	protected Vector3 MissileLaunchPOS_rotation = new Vector3(12,6.5f,3);
	
	protected Vector3 GunAimRaycast_position = new Vector3(2.4f,4.2f,-4.3f);
	protected Vector3 GunAimRaycast_rotation = new Vector3(18.5f,0,0);
	
	/// <summary>
	/// Set for hitDelay seconds after damage. While it is set, a shooting attack stops its
	/// animation instead of firing.
	/// </summary>
	private bool isHit = false;
	private int hitDelay = 1;
	private float hitStartTime = 0.0f;
	
	/// <summary>
	/// Contact with a "Planet Ground" collider sets this and leaving one clears it. While it is
	/// false, Movement zeroes the player's input.
	/// </summary>
	private bool IsGrounded = true;
	
	/// <summary>
	/// checkIsPreffered sets this flag. Missiles then deal DamageAmount times
	/// prefferedWeaponMultiplier, so 20 becomes 30.
	/// </summary>
	public bool isPrefferedWeapon = false;
	public float prefferedWeaponMultiplier = 1.5f;
	
	private bool KnockedOut = false;
	
	protected float sqrMaxVelocity;
	/// <summary>
	/// Time of the last attack that fired. Attack waits until at least AttackDelay has passed since
	/// this time.
	/// </summary>
	protected float timerTime;
	protected Transform MainModelWeaponPOS;
	protected GameObject MissileLaunchPOS;
	protected GameObject GunAimRaycast;
	protected CollisionFlags collisionFlags;
	
	/// <summary>
	/// Damage and death sit on higher layers than movement, so these clips play over walking and
	/// running.
	/// </summary>
	protected int MovementAnimationLayer = 0;
	protected int MeleeAnimationLayer = 1;
	protected int ShootAnimationLayer = 2;
	protected int DamageAnimationLayer = 3;
	protected int DeathAnimationLayer = 4;
	
	
	protected GameObject CurWeapon;
	protected Weapon CurWeaponScript;
	protected MeleeWeapon CurMeleeScript;
	protected ProjectileWeapon CurGunScript;
	
	/// <summary>
	/// Attack sets these force fields from the weapon's flags and Movement reads them. They are
	/// cleared once the attack clip passes its stop time.
	/// </summary>
	protected bool ForcePlayerStop = false;
	
	protected bool ForcePlayerSlowDown = false;
	protected float ForcePlayerSlowDownAmount = 0.25f;
	
	protected bool ForceMovement = false;
	protected Vector2 ForceMovementDirection;
	
	/// <summary>
	/// Receives the WeaponRefName of the most recent hit. Until the first hit it holds the literal
	/// text "null".
	/// </summary>
	protected string DamageInflictionFrom = "null";
	
	public override void Start ()
	{
		// The base setup runs first, before any rigidbody or model work here.
		base.Start();
		// A unit inertia tensor makes the body resist rotation equally about every axis, whatever
		// the collider shape.
		rigidbody.inertiaTensor = new Vector3(1,1,1);
		//Setup Main Model
		MainModel = (GameObject)Instantiate(MainModel,new Vector3(0,0,0),Quaternion.identity);
		// The model is parented before the offset is applied, so ModelOffset is measured from the
		// character.
		MainModel.transform.parent = transform;
		MainModel.transform.localPosition = ModelOffset;
		
		// Zeroes the model's local rotation so it faces the same way as the character.
		Vector3 targetAngle = new Vector3(0,0,0);
		Quaternion targetQuat = MainModel.transform.localRotation;
		targetQuat.eulerAngles = (targetAngle);
		MainModel.transform.localRotation = targetQuat;
		
		//Setup Rigidbody
		SetMaxVelocity(MaxVelocity);
		// Starting the timer now means the first attack waits AttackDelay seconds after Start.
		timerTime = Time.time;
		
		//Setup Main Model Animation
		MainModel.animation.wrapMode = WrapMode.Loop;
		// Movement, the Set/Revert methods and SetDeathAni all look clips up by these names, so
		// any renamed clip must be renamed everywhere.
		MainModel.animation.AddClip(walkAnimation,"walk");
		MainModel.animation.AddClip(runAnimation,"run");
		MainModel.animation.AddClip(strafeLeftAnimation,"strafeLeft");
		MainModel.animation.AddClip(strafeRightAnimation,"strafeRight");
		MainModel.animation["strafeLeft"].blendMode = AnimationBlendMode.Blend;
		MainModel.animation["strafeRight"].blendMode = AnimationBlendMode.Blend;
		
		MainModel.animation.AddClip(idleAnimation,"idle");
		MainModel.animation["idle"].speed = idleAniSpeed;
		// The damage clip plays once on DamageAnimationLayer, on top of the movement clips.
		MainModel.animation.AddClip(damageTakenAnimation,"damage");
		MainModel.animation["damage"].blendMode = AnimationBlendMode.Blend;
		MainModel.animation["damage"].wrapMode = WrapMode.Once;
		MainModel.animation["damage"].layer = DamageAnimationLayer;
		MainModel.animation["damage"].speed = damageTakenAniSpeed;
		
		// Passing null registers the inspector's deathAnimation as "death".
		SetDeathAni(null);
		
		// SetWeapon, called at the end of Start, spawns the weapon under this transform.
		MainModelWeaponPOS = Helpers.FindTransform(MainModel.transform, "WeaponPOS");
		
		if (MainModelWeaponPOS == null)
			Debug.LogWarning(transform.name + " does not have a Weapon POS!");
		
		// The missile anchor is built at runtime as a child. TriggerAttack spawns missiles at it
		// and TriggerWeaponEffect hands it to the gun.
		MissileLaunchPOS = new GameObject("MissileLaunchPOS");
		MissileLaunchPOS.transform.parent = this.transform;
		MissileLaunchPOS.transform.localPosition = MissileLaunchPOS_position;
		
		targetAngle = MissileLaunchPOS_rotation;
		targetQuat = MissileLaunchPOS.transform.localRotation;
		targetQuat.eulerAngles = (targetAngle);
		MissileLaunchPOS.transform.localRotation = targetQuat;
		
		GunAimRaycast = new GameObject("GunAimRaycast");
		GunAimRaycast.transform.parent = this.transform;
		GunAimRaycast.transform.localPosition = GunAimRaycast_position;
		
		targetAngle = GunAimRaycast_rotation;
		targetQuat = GunAimRaycast.transform.localRotation;
		targetQuat.eulerAngles = (targetAngle);
		GunAimRaycast.transform.localRotation = targetQuat;
		
		// SetWeapon must run last because it needs the spawned model, its animation component and
		// the WeaponPOS transform.
		SetWeapon();
	}
	
	/// <summary>
	/// Caches the squared cap so Movement can compare it with sqrMagnitude. An amount of 10 stores
	/// 100.
	/// </summary>
	public virtual void SetMaxVelocity (float amount)
	{
		MaxVelocity = amount;
		sqrMaxVelocity = MaxVelocity * MaxVelocity;
	}
	
	public override void FixedUpdate()
	{
		// Movement runs before Attack, so it uses the force fields that Attack set on the previous
		// step.
		this.Movement();
		
		Attack();
		
		if (isHit)
		{
			// The hit flag clears once at least hitDelay (1 second) has passed since the hit.
			if (!((Time.time - hitStartTime) < hitDelay))
				isHit = false;
		}
		
		base.FixedUpdate();
	}
	public virtual void OnCollisionExit(Collision collisionInfo)
	{
		if (collisionInfo.transform.tag == "Planet Ground")
			IsGrounded = false;
	}
	
	public virtual void OnCollisionEnter(Collision collisionInfo)
	{	
		if (collisionInfo.transform.tag == "Planet Ground")
			IsGrounded = true;
	}
	
	public virtual float GetHpPercent()
	{
		return CurHealth / MaxHealth;
	}
	
	/// <summary>
	/// Both attack clips stop before the swap so the old weapon's animation does not keep playing.
	/// SetWeapon then spawns the other weapon.
	/// </summary>
	public virtual void ToggleWeapon()
	{
		if (!isAttacking && !WeaponLocked)
		{
			MainModel.animation.Stop("shoot");
			MainModel.animation.Stop("melee");
			
			if (this.CurAttackType == CharacterClass.AttackType.Melee)
				this.CurAttackType = CharacterClass.AttackType.Shooting;
			else if (this.CurAttackType == CharacterClass.AttackType.Shooting)
				this.CurAttackType = CharacterClass.AttackType.Melee;
			
			SetWeapon();
		}
	}
	/// <summary>
	/// Only "melee" and "shoot" change the type. Any other string keeps the current type but still
	/// re-equips the weapon.
	/// </summary>
	public virtual void SetWeaponMode(string mode)
	{
		if (!isAttacking)
		{
			MainModel.animation.Stop("shoot");
			MainModel.animation.Stop("melee");
			
			if (mode == "melee")
				this.CurAttackType = CharacterClass.AttackType.Melee;
			else if (mode == "shoot")
				this.CurAttackType = CharacterClass.AttackType.Shooting;
			
			SetWeapon();
		}
	}

	/// <summary>
	/// Before Start this chooses the prefab that gets spawned. After Start it only replaces the
	/// reference, and nothing is spawned here.
	/// </summary>
	public virtual void SetSkinObject(GameObject newSkin)
	{
		MainModel = newSkin;
	}

	/// <summary>
	/// Stores the prefab only. It takes effect on the next SetWeapon.
	/// </summary>
	public virtual void SetGunObject(GameObject newGun)
	{
		GunWeapon = newGun;	
	}

	public virtual void SetMeleeObject(GameObject newMelee)
	{
		MeleeWeapon = newMelee;
	}
	
	/// <summary>
	/// Destroys every child under WeaponPOS, spawns the prefab for the current type there, and
	/// registers that weapon's attack clip. Unity's Destroy is deferred, so the old children remain
	/// until the end of the frame.
	/// </summary>
	public virtual void SetWeapon ()
	{
		foreach (Transform child in MainModelWeaponPOS)
		{
			Destroy(child.gameObject);
		}

		if (this.CurAttackType == CharacterClass.AttackType.Melee)
			CurWeapon = (GameObject)Instantiate(MeleeWeapon,MainModelWeaponPOS.position,MainModelWeaponPOS.rotation);
		else if (this.CurAttackType == CharacterClass.AttackType.Shooting)
			CurWeapon = (GameObject)Instantiate(GunWeapon,MainModelWeaponPOS.position,MainModelWeaponPOS.rotation);
		
		CurWeapon.transform.parent = MainModelWeaponPOS;
		
		CurWeaponScript = ((Weapon)CurWeapon.transform.GetComponent(typeof(Weapon)));
		
		if (this.CurAttackType == CharacterClass.AttackType.Melee)
		{
			MainModel.animation.AddClip(CurWeaponScript.AttackAnimation,"melee");
			MainModel.animation["melee"].blendMode = AnimationBlendMode.Blend;
			MainModel.animation["melee"].wrapMode = WrapMode.Once;
			MainModel.animation["melee"].layer = MeleeAnimationLayer;
			MainModel.animation["melee"].speed = CurWeaponScript.AttackAnimationSpeed;
			// This melee component is looked up by type name as a string, while the gun component
			// is looked up by type.
			CurMeleeScript = ((MeleeWeapon)CurWeapon.GetComponent("MeleeWeapon"));
		}
		else if (this.CurAttackType == CharacterClass.AttackType.Shooting)
		{
			// The shoot clip is registered through SetShootAni so that StopShootingAni can
			// register it again the same way.
			SetShootAni(CurWeaponScript.AttackAnimation);
			
			CurGunScript = ((ProjectileWeapon)CurWeapon.GetComponent(typeof(ProjectileWeapon)));
		}
	}
	
	/// <summary>
	/// The shoot clip loops until Attack stops it. Its speed comes from CurWeaponScript, so a
	/// weapon must already be equipped.
	/// </summary>
	public virtual void SetShootAni (AnimationClip clip)
	{
		MainModel.animation.AddClip(clip,"shoot");
		MainModel.animation["shoot"].blendMode = AnimationBlendMode.Blend;
		MainModel.animation["shoot"].wrapMode = WrapMode.Loop;
		MainModel.animation["shoot"].layer = ShootAnimationLayer;
		MainModel.animation["shoot"].speed = CurWeaponScript.AttackAnimationSpeed;
	}
	/// <summary>
	/// Lasts only until the next SetShootAni, which SetWeapon and StopShootingAni both call.
	/// </summary>
	public virtual void OverrideShootAniSpeed (float speed)
	{
		MainModel.animation["shoot"].speed = speed;
	}
	
	/// <summary>
	/// Ignored once dead. A shooter always plays the damage clip, but a melee fighter plays it only
	/// when not mid-swing, so a swing is not interrupted.
	/// </summary>
	public virtual void InflictDamage (DamageInfo damageInfo)
	{
		if (!isDead)
		{
			CurHealth = CurHealth - damageInfo.DamageAmount;
			DamageInflictionFrom = damageInfo.WeaponRefName;
			
			if (this.CurAttackType == CharacterClass.AttackType.Shooting)
				MainModel.animation.CrossFade("damage");
			else if (!isAttacking)
			{
				if (this.CurAttackType == CharacterClass.AttackType.Melee)
					MainModel.animation.CrossFade("damage");
			}
			
			// Marks the hit, which pauses shooting in Attack for hitDelay seconds.
			isHit = true;
			hitStartTime = Time.time;
			
			// With 30 health and 45 damage, health reaches -15, is clamped to 0, and Death runs.
			if (CurHealth <= 0)
			{
				CurHealth = 0;
				
				Death();		
			}
		}
	}
	
	/// <summary>
	/// Only works while alive and below MaxHealth. Excess is clamped, so 80 plus 30 gives 100. The
	/// achievement check uses health from before the heal.
	/// </summary>
	public virtual void Heal (float _amount)
	{
		if (!isDead)
		{
			if (CurHealth < MaxHealth)
			{
				if (CurHealth <= 10 && _amount >= 90)
					AchievementTracker.TrackAchievementSet("Mobile Medic",1);
			
				CurHealth = CurHealth + _amount;
				
				if (CurHealth > MaxHealth)
				{
					CurHealth = MaxHealth;
				}
			}
		}
	}
	
	/// <summary>
	/// The amount is a fraction of MaxVelocity, so 0.25 with a MaxVelocity of 10 caps speed at 2.5.
	/// </summary>
	public virtual void SetForcePlayerSlowDown(bool _bool, float amount)
	{
		ForcePlayerSlowDownAmount = amount;
		ForcePlayerSlowDown = _bool;
	}
	
	public virtual void SetKnockedOut (bool _bool)
	{
		KnockedOut = _bool;
	}
	
	public virtual bool GetKnockedOut ()
	{
		return KnockedOut;
	}
	
	/// <summary>
	/// The old clip is removed before adding the new one under the same name. Movement sets the
	/// walk speed again on each step.
	/// </summary>
	public virtual void SetWalkAni (AnimationClip ani)
	{
		MainModel.animation.RemoveClip("walk");
		
		MainModel.animation.AddClip(ani,"walk");
	}
	
	public virtual void RevertWalkAni ()
	{
		MainModel.animation.RemoveClip("walk");
		
		MainModel.animation.AddClip(walkAnimation,"walk");
	}
	
	/// <summary>
	/// Blend mode is set again because the re-added clips get new states.
	/// </summary>
	public virtual void SetStrafeAni (AnimationClip aniLeft, AnimationClip aniRight)
	{
		MainModel.animation.RemoveClip("strafeLeft");
		MainModel.animation.RemoveClip("strafeRight");
		
		MainModel.animation.AddClip(aniLeft,"strafeLeft");
		MainModel.animation.AddClip(aniRight,"strafeRight");
		MainModel.animation["strafeLeft"].blendMode = AnimationBlendMode.Blend;
		MainModel.animation["strafeRight"].blendMode = AnimationBlendMode.Blend;
	}
	
	public virtual void RevertStrafeAni ()
	{
		MainModel.animation.RemoveClip("strafeLeft");
		MainModel.animation.RemoveClip("strafeRight");
		
		MainModel.animation.AddClip(strafeLeftAnimation,"strafeLeft");
		MainModel.animation.AddClip(strafeRightAnimation,"strafeRight");
		MainModel.animation["strafeLeft"].blendMode = AnimationBlendMode.Blend;
		MainModel.animation["strafeRight"].blendMode = AnimationBlendMode.Blend;
	}
	
	/// <summary>
	/// Does nothing in this class.
	/// </summary>
	public virtual void SetDeathAni ()
	{
		
	}
	
	/// <summary>
	/// Ignored once dead, so a playing death clip is never swapped. Passing null selects the
	/// inspector's deathAnimation.
	/// </summary>
	public virtual void SetDeathAni (AnimationClip newAni)
	{
		if (!isDead)
		{
			if (MainModel.animation["death"] != null)
				MainModel.animation.RemoveClip("death");
			
			if (newAni != null)
				MainModel.animation.AddClip(newAni,"death");
			else
				MainModel.animation.AddClip(deathAnimation,"death");
			
			MainModel.animation["death"].blendMode = AnimationBlendMode.Blend;
			MainModel.animation["death"].wrapMode = WrapMode.Once;
			MainModel.animation["death"].layer = DeathAnimationLayer;
			MainModel.animation["death"].speed = deathAniSpeed;
		}
	}
	
	/// <summary>
	/// Only sets the flag. Movement and Attack then stop acting, and nothing here plays the "death"
	/// clip.
	/// </summary>
	public virtual void Death ()
	{
		isDead = true;
	}
	
	public virtual void SetMovementX (float _x)
	{
		MovementX = _x;
	}
	
	public virtual float GetMovementX ()
	{
		return MovementX;
	}
	
	public virtual void SetMovementY (float _y)
	{
		MovementY = _y;
	}
	
	public virtual float GetMovementY ()
	{
		return MovementY;
	}
	
	public virtual void SetRotationX (float _x)
	{		
		RotationX = _x;
	}
	
	public virtual float GetRotationX ()
	{
		return RotationX;
	}
	
	//------------------------------- MOVEMENT & ANIMATION  -------------------------------//
	
	private void Movement()
	{
		// When dead or while the game is stopped, no force is applied, and a living character just
		// idles.
		if (!isDead && !GameData.GetIsGameStopped())
		{
			// Being stopped or airborne zeroes the input. ForceMovement is applied after this, so
			// forced motion still happens in the air.
			if (ForcePlayerStop || !IsGrounded)
			{
				MovementY = 0;
				MovementX = 0;
			}
			
			if (ForceMovement)
			{
				MovementY = ForceMovementDirection.y;
				MovementX = ForceMovementDirection.x;
			}
			
			// MovementY pushes along local forward (z) and MovementX along local right (x).
			rigidbody.AddRelativeForce(0,0,(MovementY * (AccelAmount)));
			rigidbody.AddRelativeForce(MovementX * (AccelAmount),0,0);
			
			// RotationX is a turn in degrees per physics step around the local up axis.
			transform.Rotate(new Vector3(0,RotationX,0),Space.Self);
			
			// This clamp runs after the forces are added. It affects the stored input and the
			// animation choice below, not this step's force.
			if (ForcePlayerSlowDown)
			{
				MovementY = Mathf.Clamp(MovementY, -0.5f, 0.5f);
				MovementX = Mathf.Clamp(MovementX, -0.5f, 0.5f);
			}
			
			// Velocity is compared squared against the cap, the slowed one while slowed down, to
			// avoid a square root. When over it, only the length is cut and the direction is kept.
			// For example, MaxVelocity 10 with slow-down amount 0.25 caps speed at 2.5.
			if (rigidbody.velocity.sqrMagnitude > (ForcePlayerSlowDown ? sqrMaxVelocity * ForcePlayerSlowDownAmount * ForcePlayerSlowDownAmount : sqrMaxVelocity))
			{
				Vector3 tmpVel = new Vector3();
				
				if (ForcePlayerSlowDown)
					tmpVel = rigidbody.velocity.normalized * (MaxVelocity * ForcePlayerSlowDownAmount);
				else
					tmpVel = rigidbody.velocity.normalized * (MaxVelocity);
				
				rigidbody.velocity = tmpVel;
			}
			
			
			
			// From 0.1 to 0.5 in either direction plays walk, and above 0.5 plays run. For
			// example, 0.3 walks at 0.3 times walkAniSpeedMultiplier. Below 0.1 neither clip is
			// started.
			if (Mathf.Abs(MovementY) >= 0.1f && Mathf.Abs(MovementY) <= 0.5f)
			{
				MainModel.animation["strafeLeft"].speed = 0.7f;
				MainModel.animation["strafeRight"].speed = 0.7f;
				MainModel.animation["walk"].speed = MovementY * walkAniSpeedMultiplier;
				MainModel.animation.CrossFade("walk");
			}	
			else if (Mathf.Abs(MovementY) > 0.5f)
			{
				MainModel.animation["strafeLeft"].speed = 1f;
				MainModel.animation["strafeRight"].speed = 1f;
				MainModel.animation["run"].speed = MovementY * runAniSpeedMultiplier;
				MainModel.animation.CrossFade("run");
			}
			
			// Strafing is requested after walk or run, so with sideways input the strafe clip is
			// the last cross-fade asked for on this step.
			if (MovementX > 0)
			{
				if (MovementY >= 0)
					MainModel.animation.CrossFade("strafeRight");
				else
				{
					// Moving backward flips the sign of the strafeLeft speed to play it reversed.
					// The flip is applied to whatever speed is there, and walk or run reset it
					// only when MovementY is at least 0.1.
					MainModel.animation["strafeLeft"].speed = MainModel.animation["strafeLeft"].speed * -1;
					MainModel.animation.CrossFade("strafeLeft");
				}
			}
			else if (MovementX < 0)
			{
				if (MovementY >= 0)
					MainModel.animation.CrossFade("strafeLeft");
				else
				{
					// The right clip is reversed the same way when moving left and backward.
					MainModel.animation["strafeRight"].speed = MainModel.animation["strafeRight"].speed * -1;
					MainModel.animation.CrossFade("strafeRight");
				}
			}
			
			// Idle needs both inputs to be exactly zero. A small input such as 0.05 starts no new
			// clip.
			if (MovementY == 0 && MovementX == 0)
			{
				if (!isDead)
					MainModel.animation.CrossFade("idle");
			}
			
		}
		else
		{
			if (!isDead)
				MainModel.animation.CrossFade("idle");
		}
	}
	
	//------------------------------- ATTACK & WEAPON  -------------------------------//
	
	public virtual void Attack()
	{
		// Each weapon flag below is compared with this local true.
		bool TRUE = true;
		
		// Callers set isAttacking. While it holds and the character is alive, each step copies the
		// weapon's flags into the force fields.
		if (isAttacking && !isDead)
		{
			Screen.lockCursor = true;
			
			//stop player
			if (CurWeaponScript.StopWhileAttacking == TRUE)
				ForcePlayerStop = true;
			else
				ForcePlayerStop = false;
			
			//slow player
			if (CurWeaponScript.SlowDownWhileAttacking == TRUE)
				SetForcePlayerSlowDown(true, CurWeaponScript.SlowDownAmount);
			else
				ForcePlayerSlowDown = false;
			
			//force movement
			if (CurWeaponScript.ForceMovementWhileAttacking == TRUE)
			{
				ForceMovement = true;
				ForceMovementDirection = CurWeaponScript.ForceMovementDirection;
			}
			else
			{
				ForceMovement = false;
				ForceMovementDirection = Vector3.zero;
			}
			
			
			// Fires once AttackDelay has elapsed. With a delay of 0.5 and the last attack at 3.0,
			// it fires at 3.5 or later.
			if (!((Time.time - timerTime) < CurWeaponScript.AttackDelay))
			{
				if (this.CurAttackType == CharacterClass.AttackType.Melee)
				{
					// Melee restarts the timer and plays the swing from the start.
					timerTime = Time.time;
					
					MainModel.animation.Play("melee");
					
					CurWeaponScript.isAttacking = true;
				}
				else if (this.CurAttackType == CharacterClass.AttackType.Shooting)
				{
					// While hit, shooting stops and the timer is not reset, so fire resumes on the
					// first step after isHit clears.
					if (isHit)
					{
						StopShootingAni();
					}
					else
					{
						timerTime = Time.time;
					
						StartShootingAni();	
					}
				}
			}
		}
		else
		{
			// When not attacking, the force fields are released once the clip time passes a
			// threshold. Shooting uses the weapon's StopAniAfterTime and melee uses a fixed 0.3
			// seconds.
			if (this.CurAttackType == CharacterClass.AttackType.Shooting)
			{
				if (MainModel.animation["shoot"].time > CurWeaponScript.StopAniAfterTime)
				{
					ForcePlayerStop = false;
					ForcePlayerSlowDown = false;
					ForceMovement = false;
					ForceMovementDirection = Vector3.zero;
					StopShootingAni();
				}
			}
			
			if (this.CurAttackType == CharacterClass.AttackType.Melee)
			{
				if (MainModel.animation["melee"].time > 0.3f)
				{
					ForcePlayerStop = false;
					ForcePlayerSlowDown = false;
					ForceMovement = false;
					CurWeaponScript.isAttacking = false;
					ForceMovementDirection = Vector3.zero;
					MainModel.animation.Stop("melee");
				}
			}
			
		}
	}
	
	/// <summary>
	/// Does the actual hit or launch. Melee checks every collider within AttackDistance of the
	/// character, and shooting spawns a missile.
	/// </summary>
	public virtual void TriggerAttack()
	{
		if (!isDead)
		{
			if (this.CurAttackType == CharacterClass.AttackType.Melee)
			{
				Collider[] hitColliders = Physics.OverlapSphere(transform.position, CurWeaponScript.AttackDistance);
				
				// Only one BossTarget collider is handled per trigger, and every other tag that
				// passes the filter is handled. Two BossTarget colliders and one enemy give two
				// MeleeActions calls.
				bool bossTargetHit = false;
				
				foreach (Collider _O in hitColliders)
				{
					// Colliders with these tags are skipped entirely.
					if ((_O.tag == "Untagged" || _O.tag == "Planet" || _O.tag == "Powerup" || _O.tag == "Planet Ground" || _O.tag == "Trigger" || _O.tag == "BossTrigger") == false)
					{
						if (_O.tag == "BossTarget" && !bossTargetHit)
						{
							bossTargetHit = true;
							MeleeActions(_O);
						}
						else
						{
							if (_O.tag != "BossTarget")
								MeleeActions(_O);
						}
					}
					
				}
			}
			
			else if (this.CurAttackType == CharacterClass.AttackType.Shooting)
			{

				// A gun that is not a launcher spawns nothing here.
				if (CurGunScript.isLauncher == false)
					return;
			
				GameObject missile = (GameObject)Instantiate(CurGunScript.launchedItem,MissileLaunchPOS.transform.position,MissileLaunchPOS.transform.rotation);
				
				((Missile)missile.GetComponent(typeof(Missile))).SetDeathAniOverride(CurWeaponScript.DeathAnimationOverride);
				
				((Missile)missile.GetComponent(typeof(Missile))).SetWeaponName(CurWeaponScript.ReferenceName);
				
				// Damage is cast to int, which truncates, so 15 times 1.5 gives 22.
				if (isPrefferedWeapon == false)
					((Missile)missile.GetComponent(typeof(Missile))).SetDamageAmount((int)(CurWeaponScript.DamageAmount));
				else
					((Missile)missile.GetComponent(typeof(Missile))).SetDamageAmount((int)(CurWeaponScript.DamageAmount * prefferedWeaponMultiplier));
			}
		}
	}

	/// <summary>
	/// Sends the effect to whichever weapon component matches the current attack type.
	/// </summary>
	public virtual void TriggerWeaponEffect()
	{
		if (this.CurAttackType == CharacterClass.AttackType.Shooting)
		{
			CurGunScript.TriggerEffect(MissileLaunchPOS);
		}
		else if (this.CurAttackType == CharacterClass.AttackType.Melee)
		{	
			CurMeleeScript.TriggerEffect();
		}
	}
	
	// Add to Child //
	public virtual void MeleeActions (Collider _object)
	{
		
	}

	/// <summary>
	/// The null check lets this run before any weapon script is set.
	/// </summary>
	public virtual void StartShootingAni()
	{
		MainModel.animation.CrossFade("shoot");
		if (CurWeaponScript != null)
			CurWeaponScript.isAttacking = true;
	}
	
	/// <summary>
	/// Stopping the clip and then calling SetShootAni puts the shoot speed back to the weapon's
	/// value, which drops any OverrideShootAniSpeed.
	/// </summary>
	public virtual void StopShootingAni()
	{
		//Stop the shoot animation
		MainModel.animation.Stop("shoot");
		if (CurWeaponScript != null)
			CurWeaponScript.isAttacking = false;
			SetShootAni(CurWeaponScript.AttackAnimation);
	}
	
	/// <summary>
	/// Clears the flag, then sets it if the model's name starts with any non-empty entry in the
	/// chosen weapon's preferred list. A spawned model named "Ranger(Clone)" matches the entry
	/// "Ranger". Any other weaponType leaves the flag false.
	/// </summary>
	public virtual void checkIsPreffered(string weaponType)
	{
		isPrefferedWeapon = false;
		
		System.Collections.IEnumerable PCList = null;
		
		if (weaponType == "gun")
			PCList = (System.Collections.IEnumerable)CurGunScript.GetPrefCharacter();
		else if (weaponType  == "melee")
			PCList = (System.Collections.IEnumerable)CurMeleeScript.GetPrefCharacter();
		
		if (PCList != null)
		{
			foreach (object PC in PCList)
			{
				string prefName = Convert.ToString(PC);
				// Empty entries are skipped because every name starts with the empty string.
				if (prefName != string.Empty && MainModel.transform.name.StartsWith(prefName))
					isPrefferedWeapon = true; 
			}
		}
	}
	
	/// <summary>
	/// An empty method.
	/// </summary>
	public virtual void Main () {}
}
