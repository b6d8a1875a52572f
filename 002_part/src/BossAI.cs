/*
 * Drives a boss that is frozen in place after three seconds. The boss turns to face the player,
 * hurts the player on touch, and dies once none of its TargetsArray objects is active. Start finds
 * the player, adds a HUD marker, registers the attack, taunt and death clips, spawns the
 * collectable and starts boss music. FixedUpdate turns toward the player while alive and isReady,
 * then checks the targets. Death marks the boss dead, and subclasses later call FinishDeath and
 * DropCollectableItem to remove the model, record the goal and release the collectable.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(BoxCollider))]
[System.Serializable]
public class BossAI : FauxGravityBody {

    public GameObject BossAnimationPath;
   
    /// <summary>
    /// The literal "null" and the empty string both count as unset in Start; the value is the key
    /// passed to GoalTracker.Track when the boss dies.
    /// </summary>
    public string ReferenceName = "null";
    /// <summary>
    /// Found by the Player tag in Start; while it is null FixedUpdate does no turning, and
    /// RevivePlayerIfDead reads its MainPlayer component.
    /// </summary>
    protected Transform Player;
    public float rotationSpeed = 15f;
    
    public GameObject HUDMarker;
	
	 protected bool isAiming;
    protected bool isThinking;
    
    
    /// <summary>
    /// When true, turning stops entirely while isAttacking is set.
    /// </summary>
    public bool StopWhenAttacking;
     protected bool isAttacking;
     /// <summary>
     /// Cleared by subclass taunts to hold the boss still; FixedUpdate only turns while it is true.
     /// </summary>
     protected bool isReady = true;
     /// <summary>
     /// Set by Death; afterwards FixedUpdate skips turning, the base gravity step and the target
     /// check.
     /// </summary>
     protected bool isDead;
     
     //BOSS ANIMATIONS
    public AnimationClip AttackAnimation;
    public AnimationClip TauntAnimation;
    public AnimationClip DeathAnimation;
    public float AttackAnimationSpeed = 1f;
    public float TauntAnimationSpeed = 1f;
    public float DeathAnimationSpeed = 1f;
    
    
    public GameObject DeathEffect;
    public AudioClip DeathSound;
    public AudioClip BossTauntSound;
    
    public GameObject CollectableItem;
    public GameObject BossCameraObject;
    public GameObject[] MainModelParts;
    public AudioClip BossMusic;
    public AudioClip BossMusicLoop;
    
    public float TouchDamageAmount = 10f;
    public GameObject BurningEffect;
    
    /// <summary>
    /// Every element is read in CheckTargets, so no entry may be null.
    /// </summary>
    public GameObject[] TargetsArray;
    
    /// <summary>
    /// Smoothed look direction that starts at zero and moves toward the player by at most DTime per
    /// physics step.
    /// </summary>
    private Vector3 targetDirection = Vector3.zero;
    private Transform targetObject;
    /// <summary>
    /// Collectable instance created in CreateCollectable, made collidable and moved by
    /// DropCollectableItem.
    /// </summary>
    private GameObject CollectableItemPath;
    /// <summary>
    /// Burning effect spawned in Death and destroyed in RemoveMainModel.
    /// </summary>
    private GameObject burningEffectPath;

    /// <summary>
    /// Editor-only drawing: an icon, a red wire sphere of radius 1 and, when targetObject is set, a
    /// line to it.
    /// </summary>
    public virtual void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "Enemy.psd");
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 1);
        Gizmos.color = Color.red;
        if(targetObject != null)
            Gizmos.DrawLine(transform.position, targetObject.position);
    }

    /// <summary>
    /// Ignored while GameData reports the game stopped; the flag feeds the StopWhenAttacking check
    /// in FixedUpdate and subclass firing.
    /// </summary>
    public virtual void EnableIsAttacking() {
        if(!GameData.GetIsGameStopped())
            isAttacking = true;
    }

    public virtual void DisableIsAttacking() {
        isAttacking = false;        
    }

    public virtual void Awake ()
    {
        isAiming = false;
        isThinking = false;
    }

    public override void Start () {
    	base.Start();
    	
		GameObject player = GameObject.FindWithTag("Player");
        if(player != null)
		    Player = player.GetComponent(typeof(Transform)) as Transform;
		else
			Debug.LogWarning("WARNING: Player Not Found!");
		
     	//Warnings 
	    if( ReferenceName == "null" || ReferenceName == string.Empty)
	        Debug.LogWarning( "Reference name not set" );
	        
	     GameObject objectiveMarker = GameObject.FindWithTag("HUD Objective Markers");
        // The marker is only created when both the container and the prefab exist; either one
        // missing logs the same warning.
        if(objectiveMarker != null && HUDMarker != null)
        {
            GameObject go = Instantiate(HUDMarker, Vector3.zero, Quaternion.identity) as GameObject;
            HUDSpawnerMarker newMarker = go.GetComponent(typeof(HUDSpawnerMarker)) as HUDSpawnerMarker;
            newMarker.SetTarget(gameObject);
            go.transform.parent = objectiveMarker.transform;
        }
        else
            Debug.LogWarning("Players Objective Marker Object Not Found!");   
		
		//Animation
		BossAnimationPath.animation.wrapMode = WrapMode.Loop;
		BossAnimationPath.animation.AddClip(AttackAnimation, "attack");
        BossAnimationPath.animation.AddClip(TauntAnimation, "taunt");
        BossAnimationPath.animation.AddClip(DeathAnimation, "death");
        BossAnimationPath.animation["attack"].speed = AttackAnimationSpeed;
        BossAnimationPath.animation["taunt"].speed = TauntAnimationSpeed;
        BossAnimationPath.animation["death"].speed = DeathAnimationSpeed;
        
		StartCoroutine(CreateCollectable());
		
		StartBossMusic();
		
		StartCoroutine(LockPosition());
    }

    /// <summary>
    /// The body moves under physics for the first three seconds, then all of its position and
    /// rotation is frozen.
    /// </summary>
    IEnumerator LockPosition() {
        
        yield return new WaitForSeconds(3);
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        
    }
    
    /// <summary>
    /// Counts the active TargetsArray entries and runs Death when none are active. With three
    /// targets, deactivating two leaves a count of 1; deactivating the third gives 0. An empty
    /// array also gives 0, so Death runs on the first physics step.
    /// </summary>
    public virtual void CheckTargets() {
    	bool tempState = true;
    	int count = 0;
    	
    	foreach(GameObject target in TargetsArray) {
    		if(target.activeSelf == tempState)
    			count += 1;
    	}
    	
    	if(count == 0) {
    		Death();
    	}
    }

    /// <summary>
    /// Spawns the collectable at the child named CollectablePosition and parents it to the boss.
    /// When the boss x scale is above 1, it waits a second and then sets the item's local scale to
    /// the inverse of the boss scale. A boss scaled 2 gives 0.5, so the item keeps its world size.
    /// </summary>
    IEnumerator CreateCollectable() {
 
        Transform position = Helpers.FindTransform(transform, "CollectablePosition");
        CollectableItemPath = Instantiate(CollectableItem, position.position , position.rotation) as GameObject;
        CollectableItemPath.transform.parent = transform;
        
        if(transform.localScale.x > 1) {
        	
        	yield return new WaitForSeconds(1);
        	
        	CollectableItemPath.transform.localScale = new Vector3( 1 / transform.localScale.x, 1 / transform.localScale.y, 1 / transform.localScale.z);
        	
        }
    }

    /// <summary>
    /// Hands BossMusic and BossMusicLoop to the MusicManager on the Music-tagged object and starts
    /// it; without that object it only logs.
    /// </summary>
    public virtual void StartBossMusic() {
        //Change Boss Music
        GameObject o = GameObject.FindWithTag("Music");
        if (o != null) {
            MusicManager mM = o.GetComponent(typeof(MusicManager)) as MusicManager;
            mM.SetMusic(BossMusic, BossMusicLoop);
            mM.StartMusic();
        } else {
            Debug.Log("No Music Manager");
        }
    }

    public override void FixedUpdate () {

        if(!isDead && Player != null && isReady == true && !GameData.GetIsGameStopped()) {
            
        	// Determine which direction to rotate towards
            Vector3 targetDir = Player.position - transform.position;

            float DTime;
            
            
            // With rotationSpeed 15 and a 0.02 s step, DTime is 0.3. targetDirection then moves at
            // most 0.3 units toward the player offset, and the rotation slerps 30% of the way. A
            // DTime of 0 while attacking freezes both.
            if(StopWhenAttacking == true)
            	DTime = isAttacking ? 0 : rotationSpeed * Time.deltaTime;
            else 
            	DTime = rotationSpeed * Time.deltaTime;
            
            targetDirection = Vector3.MoveTowards(targetDirection, targetDir, DTime);
                   
            // A zero vector has no look rotation, so the first step and a player at the boss's
            // exact position are skipped.
            if(targetDirection != Vector3.zero) {
                // Rotate the character
                Quaternion rotation = new Quaternion();
                rotation.SetLookRotation(targetDirection, transform.up);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, rotation, DTime);
            }         
        }  

        // Gravity and the target check run even before isReady is set and without a player, but
        // stop once the boss is dead.
        if(!isDead)  {
            base.FixedUpdate();
            CheckTargets();
        }
    }

    /// <summary>
    /// Marks the boss dead and disables its own collider, so OnTriggerEnter stops dealing touch
    /// damage. It spawns the burning effect and adds 15 to the Game Master's time. Subclasses add
    /// the death animation and later call FinishDeath.
    /// </summary>
    public virtual void Death() {
        
        isDead = true;
        collider.enabled = false; //Prevent Attack
        
        burningEffectPath = Instantiate(BurningEffect, transform.position, transform.rotation) as GameObject;
        
        GameObject o = GameObject.FindWithTag("Game Master");
        GameMaster go = o.GetComponent(typeof(GameMaster)) as GameMaster;
        go.AddTime(15);
    }

    /// <summary>
    /// Re-enables the collectable's collider, then tweens it over 2 s with a bounce ease to six
    /// units along the boss's up axis from its local position.
    /// </summary>
    public virtual void DropCollectableItem() {
        
        CollectableItemPath.collider.enabled = true;

        Boo.Lang.Hash args = new Boo.Lang.Hash();
        args.Add("position", transform.localPosition + transform.up * 6);
        args.Add("time", 2);
        args.Add("islocal", false);
        args.Add("easetype", "easeOutBounce");
        iTween.MoveTo(CollectableItemPath, args);
    }

    /// <summary>
    /// Order matters. RemoveMainModel destroys the burning effect from Death and hides the model
    /// parts, then the death effect is spawned, every child collider is disabled and the goal is
    /// recorded under ReferenceName.
    /// </summary>
    public virtual void FinishDeath() {
       
        //Revive if Dead
        RevivePlayerIfDead();
        
        RemoveMainModel();
        
        StartCoroutine(ApplyDeathEffect());
        
        DisableColliders();
        TrackIt();
    }

    /// <summary>
    /// Calls RevivePlayer(0, 0) on the Game Master only when the player's MainPlayer reports
    /// isDead.
    /// </summary>
    private void RevivePlayerIfDead()
    {
        if (((MainPlayer)Player.GetComponent( typeof(MainPlayer))).isDead)
        {
            GameObject o = GameObject.FindWithTag("Game Master");
            bool isSuccess = (((GameMaster)o.GetComponent(typeof(GameMaster)))).RevivePlayer(0, 0);
        }
    }
    
    /// <summary>
    /// Turns off each active renderer on this object and its children.
    /// </summary>
    protected virtual void DisableRenderers() {
    	foreach(Renderer renderer in GetComponentsInChildren(typeof(Renderer))) {
    		renderer.enabled = false;
    	}
    }

    protected virtual void RemoveMainModel() {
       	
        Destroy(burningEffectPath);
        
       	foreach(GameObject mainModelPart in MainModelParts) {
    		mainModelPart.SetActive(false);
    	}
    }

    /// <summary>
    /// Also disables the collectable's collider while it is a child, so DropCollectableItem must
    /// run after FinishDeath for that collider to end up enabled.
    /// </summary>
    protected virtual void DisableColliders() {
    	foreach(Collider collider in  GetComponentsInChildren(typeof(Collider))) {
    		collider.enabled = false;
    	}
    }

    private void TrackIt() {
		GoalTracker.Track(ReferenceName, gameObject);
    }

    /// <summary>
    /// Spawns DeathEffect, if set, at the boss's local position and rotation; yield break ends the
    /// coroutine in the same frame.
    /// </summary>
    IEnumerator ApplyDeathEffect()
    {
        
        if(DeathEffect != null)
        {
            Instantiate(DeathEffect, transform.localPosition, transform.localRotation);
        }
     
        yield break;
        
    }

    /// <summary>
    /// SendMessage with DontRequireReceiver passes TouchDamageAmount tagged "Boss" without an error
    /// when the player has no InflictDamage handler.
    /// </summary>
    public virtual void OnTriggerEnter( Collider other )
    {

	    if( other.transform.tag == "Player" )
	    {
	    		DamageInfo di =  new DamageInfo();
	    		di.DamageAmount = TouchDamageAmount;
	    		di.WeaponRefName = "Boss";
	    		other.transform.SendMessage("InflictDamage", di, SendMessageOptions.DontRequireReceiver);
	    }

    }

    public virtual void Main () {}
}
