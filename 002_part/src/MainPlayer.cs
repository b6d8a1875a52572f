/*
 * Extends the shared character with player-only behaviour: it links to the game master, camera and
 * HUD in Start, keeps the HUD health bar and enemy-health target in step with combat, and passes
 * weapon icons to the weapon switch button. Melee hits and the revive blast both deliver damage
 * through SendMessage, so targets without an InflictDamage receiver are skipped silently. Incoming
 * damage is filtered by global GameData flags before it reaches the base class. Start caches the
 * health bar's full width, and FixedUpdate needs that value before it can draw the bar.
 */
using UnityEngine;
using System;
using Boo;

[Serializable]
public class MainPlayer : CharacterClass {
	
	public GameObject ReviveEffect;	
	
	private PlayerHUD mainPlayerHUD;
	private CameraActions mainCamera;
	/// <summary>
	/// Full pixel width of the HUD health bar, read once in Start; it stays 0 when no HUD is found,
	/// and FixedUpdate then skips bar updates.
	/// </summary>
	private float HealthBarMaxWidth;
	private GameMaster TheGameMaster;	
	
	
	public override void Start() {
		base.Start();
		GameObject GM = GameObject.FindWithTag("Game Master");
		if(GM != null) TheGameMaster = (GameMaster)GM.GetComponent("GameMaster");
			else{
				Debug.LogWarning("WARNING: No Game Master Found");
			}
		
		GameObject CamRef = GameObject.FindWithTag("MainCamera");
		if(CamRef != null) mainCamera = (CameraActions)CamRef.GetComponent(typeof(CameraActions));
		
		GameObject HUDref = GameObject.FindWithTag("HUD");
			if(HUDref != null){				
				mainPlayerHUD = (PlayerHUD)HUDref.GetComponent(typeof(PlayerHUD));
				HealthBarMaxWidth = mainPlayerHUD.healthBar.pixelInset.width;
			} else Debug.LogError("ERROR: No HUD found!");
		
		// Sets the preferred-weapon flag for the starting attack type; SetWeapon repeats this on
		// every weapon change, so the melee damage multiplier matches the held weapon.
		if(CurAttackType == AttackType.Melee){
			checkIsPreffered("melee");			
		}else
		if(CurAttackType == AttackType.Shooting){
			checkIsPreffered("gun");
		}
	}
		
	public virtual void OnDrawGizmos() {
		Gizmos.DrawIcon( transform.position, "Player.psd" );
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, 2);		
	}
	
	public virtual void OnTriggerEnter(Collider obj){
		// Powerups apply themselves: the powerup object receives ApplyPowerUp with this player's
		// GameObject as the argument.
		if(obj.transform.tag == "Powerup"){
			obj.gameObject.SendMessage("ApplyPowerUp", gameObject);
		}	
	}
	
	public virtual void OnTriggerExit(Collider obj){		
	}
	
	public override void MeleeActions(Collider @object){
		base.MeleeActions(@object);
		// Colliders tagged Player are not hit by this character's own melee.
		if(@object.tag != "Player"){
			GameObject HitEffectInst = (GameObject) Instantiate(CurWeaponScript.HitEffect, @object.transform.position, @object.transform.rotation);
			DamageInfo damageInfo = new DamageInfo();
			// Preferred weapons scale damage, e.g. a weapon dealing 10 with a multiplier of 1.5
			// deals 15.
			if(isPrefferedWeapon){
				damageInfo.DamageAmount = CurWeaponScript.DamageAmount*prefferedWeaponMultiplier;
			} else {
				damageInfo.DamageAmount = CurWeaponScript.DamageAmount;
			}			
			damageInfo.WeaponRefName = CurWeaponScript.ReferenceName;
			// The death animation override is sent before the damage message, so a receiver that
			// dies from this hit already has it.
			@object.SendMessage("SetDeathAni", CurWeaponScript.DeathAnimationOverride, SendMessageOptions.DontRequireReceiver);
			@object.SendMessage("InflictDamage", damageInfo, SendMessageOptions.DontRequireReceiver);
			if(@object.rigidbody != null){
				// Pushes the struck body away from the player with a force of 1000, a radius of
				// 100 and no upward modifier.
				@object.rigidbody.AddExplosionForce(1000, transform.position, 100, 0, ForceMode.Acceleration);
			}
			// Points the HUD enemy health display at the struck enemy or spawner.
			if(@object.tag == "Enemy" || @object.tag == "Spawner"){
				((HUDEnemyHealth)mainPlayerHUD.EnemyHealth.GetComponent(typeof(HUDEnemyHealth))).ChangeTarget(@object.transform);
			}
			
			// Hitting a missile in melee counts toward an achievement chosen by which missile
			// component it carries.
			if(@object.tag == "Missile"){
				if(@object.gameObject.GetComponent(typeof(PieMissile)) != null) AchievementTracker.TrackAchievementAdd("Splatter Up", 1);
					else if(@object.gameObject.GetComponent(typeof(HypnoBomb)) != null) AchievementTracker.TrackAchievementAdd("Hypnotize This", 1);
					else if(@object.gameObject.GetComponent(typeof(ThrowingKnife)) != null) AchievementTracker.TrackAchievementAdd("Artful Dodger", 1);
			}	
		}		
	}
	
	public override void SetWeapon(){
		base.SetWeapon();
		if(CurAttackType == AttackType.Melee){
			checkIsPreffered("melee");
		} else {
			checkIsPreffered("gun");
		}	
	}
	
	public override void InflictDamage(DamageInfo damageInfo){
		
		// Damage is dropped in god mode or while the game is stopped; otherwise the player is
		// flagged as damaged before the base class applies it.
		if(!GameData.GetGodMode() && !GameData.GetIsGameStopped()){
			GameData.SetPlayerDamagedOnce(true);
			base.InflictDamage(damageInfo);
		}
	}
	
	public override void FixedUpdate(){
		base.FixedUpdate();
		// The aim ray retargets the enemy health display only while shooting.
		if(CurAttackType == AttackType.Shooting) EnemyWithinShootingRange();
		//update healt bar width
		if(HealthBarMaxWidth > 0){
			// Bar width scales with the health fraction: 50 of 100 health on a 200-pixel bar gives
			// 100 pixels.
			float newWidth = (CurHealth/MaxHealth)*HealthBarMaxWidth;
			// pixelInset returns a Rect by value, so it is edited as a copy and assigned back.
			Rect temp = mainPlayerHUD.healthBar.pixelInset;
			temp.width = newWidth;
			mainPlayerHUD.healthBar.pixelInset = temp;
		}
	}
	
	public virtual void EnemyWithinShootingRange(){
		// Casts from the gun aim object along its forward direction; if the first collider hit is
		// an enemy or spawner, it becomes the HUD's target.
		Vector3 GunDistance = GunAimRaycast.transform.TransformDirection(Vector3.forward * CurWeaponScript.AttackDistance);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(GunAimRaycast.transform.position, GunDistance, out hit)){
			if(hit.transform.tag == "Enemy" || hit.transform.tag == "Spawner"){
				((HUDEnemyHealth)mainPlayerHUD.EnemyHealth.GetComponent(typeof(HUDEnemyHealth))).ChangeTarget(hit.transform);
			}
		}
	}
	
	public override void SetGunObject(GameObject newGun){
		base.SetGunObject(newGun);

		// The weapon switch button is optional; when present, it gets the new gun's HUD icon.
		GameObject WeaponSwitchObj = GameObject.FindWithTag("Weapon Switch Btn");
		if(WeaponSwitchObj){
		WeaponSwitchBtn WeaponSwitchRef = (WeaponSwitchBtn)WeaponSwitchObj.GetComponent(typeof(WeaponSwitchBtn));
		WeaponSwitchRef.GunWeaponIcon = ((Weapon)newGun.GetComponent(typeof(Weapon))).HudIcon;	//weapon hud icons
		}
	}
	
	public override void SetMeleeObject(GameObject newMelee){
		base.SetMeleeObject(newMelee);
		
		// Same as for guns, but fills the melee icon slot.
		GameObject WeaponSwitchObj = GameObject.FindWithTag("Weapon Switch Btn");
		if(WeaponSwitchObj){
		WeaponSwitchBtn WeaponSwitchRef = (WeaponSwitchBtn)WeaponSwitchObj.GetComponent(typeof(WeaponSwitchBtn));
		WeaponSwitchRef.MeleeWeaponIcon = ((Weapon)newMelee.GetComponent(typeof(Weapon))).HudIcon;	// hud icons
		}
	}		
	
	public override void Death () {
		base.Death ();
		// Running animations are stopped first, so the death clip crossfades in on its own.
		MainModel.animation.Stop();
		
		MainModel.animation.CrossFade("death");
		// The game master then shows the death game-over screen.
		TheGameMaster.SendMessage("ShowDeathGameOver");
		
	}
	
	/// <summary>
	/// Revival clears the dead flag and restores full health, then blasts everything nearby.
	/// </summary>
	public virtual void Revive () {
		isDead = false;
		CurHealth = MaxHealth;
		KillEverythingAroundYou();
	}
	
	public virtual void KillEverythingAroundYou () {
		Instantiate(ReviveEffect, transform.position, transform.rotation);
		// Each collider within 10 units that is not tagged Player is sent 100 damage; objects
		// without an InflictDamage receiver ignore it.
		Collider[] objectsAround = Physics.OverlapSphere (transform.position, 10);
		foreach (Collider objectAround in objectsAround) {			
			DamageInfo damageInfo = new DamageInfo ();
			if (objectAround.transform.tag != "Player") {
				DamageInfo tempDamage = new DamageInfo();
				tempDamage.DamageAmount = 100;
				objectAround.gameObject.SendMessage("InflictDamage", tempDamage, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
