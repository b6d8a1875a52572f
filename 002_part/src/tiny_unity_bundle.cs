/*
 * Tracks achievement progress and drives projectiles and animation events for a Unity game.
 * AchievementTracker finds an achievement by name in a fixed table and stores its count in
 * PlayerPrefsZALNOLIA under its Android ID. It sends positive changes and unlocks to
 * PlayGameServices when signed in, and on first completion queues a banner through the object
 * tagged "Game Master" and logs a FlurryAndroid event. Missile and its subclasses fly forward from
 * Start, damage tagged objects by SendMessage on trigger contact, and destroy themselves on a hit
 * or after lifeSpan seconds. AnimationEventsPass forwards animation events from a child object to
 * the CharacterClass on its parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class Western : NativeAI {
	public Western () {
	}
}

[Serializable]
public class Achievement {
	public string Name;
	public string Description;
	public string AchievementID_iOS;
	public string AchievementID_Android;
	/// <summary>
	/// Goal count. TrackIt divides the amount by it, so any amount at or above it counts as 100
	/// percent complete.
	/// </summary>
	public int TotalNeeded;
	public Achievement (string name, string desc, string ios, string android, int total) {
		this.Name = name;
		this.Description = desc;
		this.AchievementID_iOS = ios;
		this.AchievementID_Android = android;
		this.TotalNeeded = total;
	}
}

public static class AchievementTracker {
	[NonSerialized]
	static bool gameCenterAvailable;
	[NonSerialized]
	static List<GPGAchievementMetadata> AndroidAchievements;
	[NonSerialized]
	public static Achievement[] AchievementList = new Achievement[] {new Achievement ("Splatter Up", "Whacked 10 exploding pies out of the air.", "YOUR_IOS_ACHIEVEMENT_ID_1", "YOUR_ANDROID_ACHIEVEMENT_ID_1", 10), new Achievement ("Hypnotize This", "Knocked 10 Fortune Teller hypnoballs out of the air.", "YOUR_IOS_ACHIEVEMENT_ID_2", "YOUR_ANDROID_ACHIEVEMENT_ID_2", 10), new Achievement ("Artful Dodger", "Knocked 10 throwing knives down in mid-flight.", "YOUR_IOS_ACHIEVEMENT_ID_3", "YOUR_ANDROID_ACHIEVEMENT_ID_3", 10), new Achievement ("Mobile Medic", "Healed to 100% health from 10%.", "YOUR_IOS_ACHIEVEMENT_ID_4", "YOUR_ANDROID_ACHIEVEMENT_ID_4", 1), new Achievement ("Bulletproof", "Beat a boss level without sustaining any damage.", "YOUR_IOS_ACHIEVEMENT_ID_5", "YOUR_ANDROID_ACHIEVEMENT_ID_5", 1), new Achievement ("Breaking Camp", "Destroyed 100 Carny tents.", "YOUR_IOS_ACHIEVEMENT_ID_6", "YOUR_ANDROID_ACHIEVEMENT_ID_6", 100), new Achievement ("Wild Wild Best", "Earned three stars on every level on the Wild West planet.", "YOUR_IOS_ACHIEVEMENT_ID_7", "YOUR_ANDROID_ACHIEVEMENT_ID_7", 10), new Achievement ("Striking Gold", "Earned three stars on every level on the Mining planet.", "YOUR_IOS_ACHIEVEMENT_ID_8", "YOUR_ANDROID_ACHIEVEMENT_ID_8", 10), new Achievement ("Border Crossing", "Earned three stars on every level on the South of the Border planet.", "YOUR_IOS_ACHIEVEMENT_ID_9", "YOUR_ANDROID_ACHIEVEMENT_ID_9", 10), new Achievement ("Johnny Law", "Completed every level on the Wild West planet.", "YOUR_IOS_ACHIEVEMENT_ID_10", "YOUR_ANDROID_ACHIEVEMENT_ID_10", 10), new Achievement ("Major Miner", "Completed every level on the Mining planet.", "YOUR_IOS_ACHIEVEMENT_ID_11", "YOUR_ANDROID_ACHIEVEMENT_ID_11", 10), new Achievement ("Senor Grave", "Completed every level on the South of the Border planet.", "YOUR_IOS_ACHIEVEMENT_ID_12", "YOUR_ANDROID_ACHIEVEMENT_ID_12", 10), new Achievement ("Penny Pincher", "Collected 1,000 coins.", "YOUR_IOS_ACHIEVEMENT_ID_13", "YOUR_ANDROID_ACHIEVEMENT_ID_13", 100), new Achievement ("Pocket Change", "Collected 100,000 coins.", "YOUR_IOS_ACHIEVEMENT_ID_14", "YOUR_ANDROID_ACHIEVEMENT_ID_14", 100), new Achievement ("Venture Capitalist", "Collected 1,000,000 coins.", "YOUR_IOS_ACHIEVEMENT_ID_15", "YOUR_ANDROID_ACHIEVEMENT_ID_15", 100), new Achievement ("Locked & Loaded", "Owned every available primary weapon.", "YOUR_IOS_ACHIEVEMENT_ID_16", "YOUR_ANDROID_ACHIEVEMENT_ID_16", 11), new Achievement ("Carney Cultery", "Owned every available melee weapon.", "YOUR_IOS_ACHIEVEMENT_ID_17", "YOUR_ANDROID_ACHIEVEMENT_ID_17", 6), new Achievement ("Coterie Collector", "Unlocked all available player characters.", "YOUR_IOS_ACHIEVEMENT_ID_18", "YOUR_ANDROID_ACHIEVEMENT_ID_18", 10), new Achievement ("Clown Crusher", "Defeated the Clown boss.", "YOUR_IOS_ACHIEVEMENT_ID_19", "YOUR_ANDROID_ACHIEVEMENT_ID_19", 1), new Achievement ("Shave & Haircut", "Defeated the Bearded Lady boss.", "YOUR_IOS_ACHIEVEMENT_ID_20", "YOUR_ANDROID_ACHIEVEMENT_ID_20", 1), new Achievement ("Tarot Takedown", "Defeated the Fortune Teller boss.", "YOUR_IOS_ACHIEVEMENT_ID_21", "YOUR_ANDROID_ACHIEVEMENT_ID_21", 1), new Achievement ("Dead Lift", "Defeated the Strongman boss.", "YOUR_IOS_ACHIEVEMENT_ID_22", "YOUR_ANDROID_ACHIEVEMENT_ID_22", 1), new Achievement ("Breath Freshener", "Defeated the Firebreather boss.", "YOUR_IOS_ACHIEVEMENT_ID_23", "YOUR_ANDROID_ACHIEVEMENT_ID_23", 1), new Achievement ("Lightning Rod", "Defeated the Fortune Teller boss.", "YOUR_IOS_ACHIEVEMENT_ID_24", "YOUR_ANDROID_ACHIEVEMENT_ID_24", 1), new Achievement ("Dragonslayer", "Defeated the Lizard Lady boss.", "YOUR_IOS_ACHIEVEMENT_ID_25", "YOUR_ANDROID_ACHIEVEMENT_ID_25", 1), new Achievement ("Lucha Libre", "Defeated the Strongman boss.", "YOUR_IOS_ACHIEVEMENT_ID_26", "YOUR_ANDROID_ACHIEVEMENT_ID_26", 1), new Achievement ("O Fortuna", "Defeated the Fortune Teller boss.", "YOUR_IOS_ACHIEVEMENT_ID_27", "YOUR_ANDROID_ACHIEVEMENT_ID_27", 1), new Achievement ("Rookie Cop", "Downloaded and played the game once.", "YOUR_IOS_ACHIEVEMENT_ID_28", "YOUR_ANDROID_ACHIEVEMENT_ID_28", 1), new Achievement ("Clean Conscience", "Completed one level without destroying any Natives.", "YOUR_IOS_ACHIEVEMENT_ID_29", "YOUR_ANDROID_ACHIEVEMENT_ID_29", 1)};
	public static void StartAchievementTracker () {
		AuthenticateUser ();
	}
	
	/// <summary>
	/// Starts sign-in and asks for local player info only when isSignedIn is true right after
	/// authenticate returns.
	/// </summary>
	public static void AuthenticateUser () {
		PlayGameServices.enableDebugLog (false);
		PlayGameServices.authenticate ();
		if (PlayGameServices.isSignedIn ()) {
			PlayGameServices.getLocalPlayerInfo ();
		}
	}
	
	/// <summary>
	/// Linear, case-sensitive search that returns the first entry whose Name matches exactly, or
	/// null when none does.
	/// </summary>
	public static Achievement GetAchievement (string Name) {
		Achievement achievementFound = null;
		foreach (var achievement in AchievementList) {
			if (achievement.Name == Name) {
				achievementFound = achievement;
				break;
			}
		}
		return achievementFound;
	}
	
	/// <summary>
	/// Reports an absolute value, and TrackIt sends only the rise over the stored count. For
	/// example, setting "Locked &amp; Loaded" to 7 when 4 is stored sends an increment of 3.
	/// </summary>
	public static void TrackAchievementSet (string Name, int amount) {
		var achievement = GetAchievement (Name);
		// A name not in AchievementList gives null from GetAchievement, so this read throws a
		// NullReferenceException; TrackAchievementAdd has the same case.
		var desc = achievement.Description;
		var androidAchievementID = achievement.AchievementID_Android;
		var totalNeeded = achievement.TotalNeeded;
		TrackIt (Name, desc, androidAchievementID, amount, totalNeeded);
	}
	
	/// <summary>
	/// Adds to the stored count and passes the new total on. With 95 stored for "Breaking Camp",
	/// adding 5 gives 100, which reaches its TotalNeeded of 100 and completes it.
	/// </summary>
	public static void TrackAchievementAdd (string Name, int addAmount) {
		var achievement = GetAchievement (Name);
		var desc = achievement.Description;
		var androidAchievementID = achievement.AchievementID_Android;
		var totalNeeded = achievement.TotalNeeded;
		var currentIds = 0;
		// With no saved key the count starts from 0 instead of from a loaded value.
		if (PlayerPrefsZALNOLIA.checkHas (androidAchievementID)) {
			currentIds = LoadAchievementProgress (androidAchievementID);
		}
		currentIds += addAmount;
		TrackIt (Name, desc, androidAchievementID, currentIds, totalNeeded);
	}
	
	/// <summary>
	/// Progress is stored in PlayerPrefsZALNOLIA under the Android ID, so two achievements sharing an ID
	/// share one count.
	/// </summary>
	static void TrackIt (string name, string desc, string achievementID, float amount, float total) {
		// The count saved by the previous call; its difference from the new amount is what the
		// service has not yet been told about.
		var previousValue = PlayerPrefsZALNOLIA.getInt (achievementID);
		var currentCount = Mathf.RoundToInt (amount);
		var adjustment = Mathf.RoundToInt (currentCount - previousValue);
		// Progress as a percentage: amount 5 of total 10 gives 50, and amount 12 of 10 gives 120,
		// which still passes the completion check below.
		var percentComplete = UnityBuiltins.parseFloat (amount) / UnityBuiltins.parseFloat (total) * 100;
		
		
		// The new count is saved before the unsent bookkeeping, so the next call measures its
		// difference from this value.
		PlayerPrefsZALNOLIA.setInt (achievementID, (int) amount);
		
		// Only positive differences are reported, so a lower total from TrackAchievementSet is
		// saved locally but never sent; while signed out the difference waits under "_unsent"
		// and goes with the next increment sent.
		var unsent = Math.Max (adjustment, 0) + PlayerPrefsZALNOLIA.getInt (achievementID + "_unsent");
		if (PlayGameServices.isSignedIn () && unsent > 0) {
			PlayGameServices.incrementAchievement (achievementID, unsent);
			// Sent increments are cleared so the saved remainder does not report them a second
			// time.
			unsent = 0;
		}
		PlayerPrefsZALNOLIA.setInt (achievementID + "_unsent", unsent);
		
		// Below the goal nothing is unlocked, shown or logged.
		if (percentComplete < 100) return;
		// The unlock is asked for until one is made while signed in, so one missed while signed
		// out is made on a later call.
		if (PlayGameServices.isSignedIn () && PlayerPrefsZALNOLIA.getInt (achievementID + "_unlocked") != 1) {
			PlayGameServices.unlockAchievement (achievementID, false);
			PlayerPrefsZALNOLIA.setInt (achievementID + "_unlocked", 1);
		}
		// The "_completed" flag makes the popup and analytics event happen once per device, even
		// if the count keeps rising past the goal.
		if (PlayerPrefsZALNOLIA.getInt (achievementID + "_completed") == 1) return;
		PlayerPrefsZALNOLIA.setInt (achievementID + "_completed", 1);
		ShowAchievementPopup (name, desc);
		FlurryAndroid.logEvent ("Achievement Get: " + name, false);
	}
	
	/// <summary>
	/// Loads the popup prefab from Resources, spawns it at z 2000, fills its two text lines and
	/// hands it to GameMaster.QueueBanner. The scene needs an active object tagged "Game Master"
	/// with a GameMaster component, or GetComponent is called on null and throws.
	/// </summary>
	public static void ShowAchievementPopup (string topText, string bottomText) {
		var payload = (GameObject) Resources.Load ("Prefabs/GUI/AchievementPopup");
		var obj = (GameObject) UnityEngine.Object.Instantiate (payload, new Vector3 (0, 0, 2000), Quaternion.identity);
		var hud = (AchievementBarPopup) obj.GetComponent (typeof(AchievementBarPopup));
		hud.SetBannerText (topText, bottomText);
		
		var master = ((GameObject) GameObject.FindWithTag ("Game Master")).GetComponent (typeof(GameMaster)) as GameMaster;
		master.QueueBanner (obj);
	}
	
	/// <summary>
	/// Reads the same key TrackIt writes, so it returns the last saved count.
	/// </summary>
	public static int LoadAchievementProgress (string achievementID) {
		var num = (int) PlayerPrefsZALNOLIA.getInt (achievementID);
		return num;
	}
	
	public static void getAchievements () {
	}
	
	/// <summary>
	/// When signed out this only starts sign-in; the achievements screen does not open on that
	/// call.
	/// </summary>
	public static void showAchievements () {
		if (PlayGameServices.isSignedIn ()) {
			PlayGameServices.showAchievements ();	
		} else {
			AuthenticateUser ();	
		}
	}
	
	public static void CheckAcievementProgress (GameObject fromObject) {
	}
	
	public static void showCompletionBannerForAchievements () {
	}
}

[Serializable]
public class Bullet : Missile {
	public Bullet () {
	}
}

[Serializable]
public class Flame : Missile {
	public Flame () {
	}
	
	public override void Start () {
		base.Start();
	}
	
	/// <summary>
	/// Unlike the base version, the effect is placed at the hit object's own position and rotation,
	/// so it sits on the target instead of at the contact point.
	/// </summary>
	public override void ApplyHitEffect (GameObject hitObject) {
		if (hitEffect != null) {
			var ef = (GameObject) UnityEngine.Object.Instantiate (hitEffect, hitObject.transform.position, hitObject.transform.rotation);
			ef.transform.parent = hitObject.transform;
		}
	}
}

[Serializable]
public class HypnoBomb : Missile {
	public GameObject KnockOutObj;
	public HypnoBomb () {
	}
	
	public override void OnTriggerEnter (Collider obj) {
		// A Player-tagged collider must carry CharacterClass, or the cast gives null and the call
		// throws. The knocked-out check stops a second KnockOutObj from being attached to a player
		// who is already knocked out.
		if (obj.transform.tag == "Player" && !((CharacterClass) obj.GetComponent (typeof(CharacterClass))).GetKnockedOut ()) {
			var ko = (GameObject) UnityEngine.Object.Instantiate (KnockOutObj, Vector3.zero, Quaternion.identity);
			// Parented and zeroed locally so the object sits at the player's origin and moves with
			// them.
			ko.transform.parent = obj.transform;
			ko.transform.localPosition = Vector3.zero;
			ko.transform.localRotation = Quaternion.identity;
		}
		// Damage and self-destruction still come from the base handler.
		base.OnTriggerEnter (obj);
	}
}

[Serializable]
public class Missile : MonoBehaviour {
	public float Speed;
	public GameObject hitEffect;
	public float lifeSpan;
	protected float DamageAmount;
	protected AnimationClip DeathAnimationOverride;
	protected string WeaponName;
	/// <summary>
	/// Defaults of 40 units per second for 1 second give a range of about 40 units before the timed
	/// Destroy removes it.
	/// </summary>
	public Missile () {
		Speed = 40;
		lifeSpan = 1;
		DamageAmount = 1;
		WeaponName = "null";
	}
	
	public virtual void Start () {
		FireIt ();
	}
	
	public virtual void SetDeathAniOverride (AnimationClip ani) {
		DeathAnimationOverride = ani;
	}
	
	/// <summary>
	/// The int is stored in a float field and later copied into DamageInfo by OnTriggerEnter.
	/// </summary>
	public virtual void SetDamageAmount (int amount) {
		DamageAmount = amount;
	}
	
	public virtual void SetWeaponName (string name) {
		WeaponName = name;
	}
	
	public virtual void FireIt () {
		// The timed Destroy removes the projectile after lifeSpan seconds even if it never hits
		// anything.
		UnityEngine.Object.Destroy (gameObject, lifeSpan);
		// Velocity is set once from the launch direction and needs a Rigidbody on the object.
		rigidbody.velocity = transform.forward * Speed;
	}
	
	public virtual void OnTriggerEnter (Collider obj) {
		// Only these five tags take damage. SetDeathAni is sent first, so the target receives the
		// override clip before the damage message. DontRequireReceiver keeps objects without those
		// methods from raising errors.
		if (obj.collider.tag == "Enemy" || obj.collider.tag == "Player" || obj.collider.tag == "Spawner" || obj.collider.tag == "Explosive" || obj.collider.tag == "BossTarget") {
			obj.gameObject.SendMessage ("SetDeathAni", DeathAnimationOverride, SendMessageOptions.DontRequireReceiver);
			var damageInfo = new DamageInfo ();
			damageInfo.DamageAmount = DamageAmount;
			damageInfo.WeaponRefName = WeaponName;
			obj.gameObject.SendMessage ("InflictDamage", damageInfo, SendMessageOptions.DontRequireReceiver);
		}
		
		// Projectiles pass through other missiles, powerups and the three trigger tags. Any other
		// contact, untagged scenery included, destroys the projectile.
		if (obj.collider.tag != "Missile" && obj.collider.tag != "Powerup" && obj.collider.tag != "Trigger" && obj.collider.tag != "BossTrigger" && obj.collider.tag != "DoorTrigger") {
			DestroyIt (obj.gameObject);
		}
	}
	
	/// <summary>
	/// The hit effect is spawned while the projectile's transform is still usable; Destroy takes
	/// effect at the end of the frame.
	/// </summary>
	public virtual void DestroyIt (GameObject hitObject) {
		ApplyHitEffect (hitObject);
		UnityEngine.Object.Destroy (gameObject);
	}
	
	/// <summary>
	/// Spawns at the projectile's position and parents to the hit object, so the effect follows it.
	/// </summary>
	public virtual void ApplyHitEffect (GameObject hitObject) {
		if (hitEffect != null) {
			var ef = (GameObject) UnityEngine.Object.Instantiate (hitEffect, transform.position, transform.rotation);
			ef.transform.parent = hitObject.transform;
		}
	}
}

[Serializable]
public class PieMissile : Missile {
	public PieMissile () {
	}
}

[Serializable]
public class PieMissilePlayer : Missile {
	/// <summary>
	/// Radius of the damage sphere around the projectile, 5 units by default.
	/// </summary>
	public float explosionRadius;
	public PieMissilePlayer () {
		explosionRadius = 5;
	}
	
	/// <summary>
	/// A direct hit on a damageable tag becomes area damage: every collider inside explosionRadius
	/// is sent InflictDamage except Player-tagged ones. The message goes once per collider, so an
	/// object with several colliders in range receives it several times. A struck Player still gets
	/// SetDeathAni but no damage.
	/// </summary>
	public override void OnTriggerEnter (Collider obj) {
		if (obj.collider.tag == "Enemy" || obj.collider.tag == "Player" || obj.collider.tag == "Spawner" || obj.collider.tag == "Explosive" || obj.collider.tag == "BossTarget") {
			obj.gameObject.SendMessage ("SetDeathAni", DeathAnimationOverride, SendMessageOptions.DontRequireReceiver);
			var colliders = (Collider[]) Physics.OverlapSphere (transform.position, explosionRadius);
			foreach (var c in colliders) {
				if (c.transform.tag != "Player") {
					var di = new DamageInfo ();
					di.DamageAmount = DamageAmount;
					di.WeaponRefName = WeaponName;
					c.gameObject.SendMessage ("InflictDamage", di, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		if (obj.collider.tag != "Missile" && obj.collider.tag != "Powerup" && obj.collider.tag != "Trigger" && obj.collider.tag != "BossTrigger" && obj.collider.tag != "DoorTrigger") {
			DestroyIt (obj.gameObject);
		}
	}
}

[Serializable]
public class ThrowingKnife : Missile {
	public ThrowingKnife () {
	}
}

[Serializable]
public class ThrownBarrel : Missile {
	public ThrownBarrel () {
	}
}

[Serializable]
public class ThrownBarrelBoss : Missile {
	public int damageAmount;
	public ThrownBarrelBoss () {
		damageAmount = 20;
	}
	
	/// <summary>
	/// base.Start fires the barrel first, then the damage is raised to damageAmount, 20 by default,
	/// in place of the Missile default of 1.
	/// </summary>
	public override void Start () {
		base.Start();
		this.SetDamageAmount (damageAmount);
	}
}

[Serializable]
public class AnimationEventsPass : MonoBehaviour {
	public AnimationEventsPass () {
	}
	
	public virtual void TriggerAttack () {
		((CharacterClass) transform.parent.GetComponent (typeof(CharacterClass))).TriggerAttack ();
	}
	
	public virtual void TriggerWeaponEffect () {
		((CharacterClass) transform.parent.GetComponent (typeof(CharacterClass))).TriggerWeaponEffect ();
	}
	
	/// <summary>
	/// Acts on this object's own Animation and moves its "shoot" state to num seconds.
	/// </summary>
	public virtual void JumpToTime (float num) {
		animation ["shoot"].time = num;
	}
	
	public virtual void SetShootAni (AnimationClip clip) {
		((CharacterClass) transform.parent.GetComponent (typeof(CharacterClass))).SetShootAni (clip);
	}
	
	public virtual void OverrideShootAniSpeed (float speed) {
		((CharacterClass) transform.parent.GetComponent (typeof(CharacterClass))).OverrideShootAniSpeed (speed);
	}
}
