/*
 * Runs an enemy's behaviour on each physics step while it is alive and a Player-tagged object was
 * found at Start. The enemy chooses one of three modes. It stands and attacks when it has a line
 * of fire (shooters) or is close enough (melee). It chases the player when within getPlayerRange
 * and the first ray hit is not tagged Wall, Explosive or Planet. Otherwise it patrols the
 * waypoints of WayPointHandlerObject, switching between walking and pausing. Movement goes through
 * the inherited MovementY and a gradual turn toward targetDirection, and the enemy destroys itself
 * when 70 or more units from the player unless DontDestroyWhenNotSeen is set. On death it plays a
 * weighted random sound, may drop a power-up, reports to GoalTracker, disables colliders and
 * renderers on timers and is destroyed after 1.5 seconds.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class AIController : CharacterClass
{
    /// <summary>
    /// Start warns when this is left as "null" or empty, and Death uses it as the GoalTracker key.
    /// </summary>
    public string ReferenceName = "null";
    public WaypointHandler WayPointHandlerObject;
    public float shootPlayerRange = 30f;
    public float getPlayerRange = 40f;
    public float walkingTime = 4f;
    public float thinkingTime = 2f;
    public float stuckCheckTime = 15f;
    public bool isStationary;
    public float runSpeed = 0.6f;
    public float walkSpeed = 0.5f;
    public GameObject DeathEffect;
    public AudioClip[] DeathSound;
    public GameObject[] DropablePowerUps;
    public bool DontDestroyWhenNotSeen;
    /// <summary>
    /// Found once in Start by tag; while it is null, FixedUpdate runs only the base update.
    /// </summary>
    private Transform Player;
    private float moveSpeed;
    private Vector3 targetDirection = Vector3.zero;
    private Transform targetObject;
    private bool isRunning;
    private bool isAiming;
    private bool isThinking;
    /// <summary>
    /// Time of the last switch between walking and pausing, read by IsThinking.
    /// </summary>
    private float lastThinkTime;
    /// <summary>
    /// Reset whenever the waypoint changes, so CheckIfStuck measures time spent heading for the
    /// current waypoint.
    /// </summary>
    private float lastStuckCheckTime;
    private int curWayPoint;
    /// <summary>
    /// ShouldRemove destroys the enemy at or beyond this distance from the player.
    /// </summary>
    private float RemoveMeRange = 70f;
    /// <summary>
    /// Melee delay state: the player must stay within the weapon's AttackDistance for
    /// attackDelayAmount seconds (1) before isAttacking turns on.
    /// </summary>
    private bool attackDelayStarted;
    private float attackDelayStart;
    private float attackDelayCounter;
    private float attackDelayAmount = 1;

    /// <summary>
    /// Editor-only drawing: an icon, a red wire sphere of radius 1 and a line to the current
    /// target.
    /// </summary>
    public virtual void OnDrawGizmos ()
    {
        Gizmos.DrawIcon (this.transform.position, "Enemy.psd"); 
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere (this.transform.position, 1);
        Gizmos.color = Color.red;
        if (targetObject != null)
            Gizmos.DrawLine (this.transform.position, targetObject.position);
    }
    
    /// <summary>
    /// Starting both timers here makes the first walk phase and the first stuck window count from
    /// spawn.
    /// </summary>
    public virtual void  Awake()
    {
        isRunning = false;
        isAiming = false;
        moveSpeed = 0;
        lastThinkTime = Time.time;
        lastStuckCheckTime = Time.time;
        isThinking = false;
    }
    
    public override void  Start()
    {
        MissileLaunchPOS_rotation = new Vector3 (5, 0, 3);
        base.Start();
        GameObject obj = GameObject.FindWithTag("Player");
        if (obj!=null)
        {
            Player = (Transform)obj.GetComponent(typeof (Transform));
        }
        else
        {
            Debug.LogWarning("WARNING: Player Not Found!");
        }
        if (ReferenceName == "null" || ReferenceName == string.Empty)
        {
            Debug.LogWarning("Reference name not set");
        }
        // Begins the patrol at the closest waypoint; does nothing without a handler.
        GetNearestWaypoint();
    }
    
    public override void  FixedUpdate()
    {
        if (!isDead)
            base.FixedUpdate();
        if (!isDead && Player!=null)
        {
            ShouldRemove();
            if (!GameData.GetIsGameStopped ())
            {
                Vector3 targetPlayerDirection = Player.position - transform.position;
                // Patrol or chase only when not shooting, not stationary and a handler is set;
                // otherwise the else branch holds position and turns toward the player.
                if (!ShouldShoot (targetPlayerDirection) && !isStationary && WayPointHandlerObject!=null)
                {
                    isAttacking = false;
                    if (ShouldRun ())
                    {
                        // Run animation at full speed; walking below plays it at half speed.
                        MainModel.animation["run"].speed = 1;
                        moveSpeed = runSpeed;
                        targetDirection = WayPointHandlerObject.GetDirectionToPlayer (transform, Player);
                        targetObject = Player.transform;
                    }
                    else
                    {
                        MainModel.animation["run"].speed = 0.5f;
                        moveSpeed = walkSpeed;
                        // During a pause phase the enemy stops and clears its direction, so the
                        // rotation step below is skipped.
                        if (IsThinking ())
                        {
                            moveSpeed = 0;
                            RotationX = 0;
                            targetDirection = Vector3.zero;
                        }
                        else
                        {
                            targetObject = WayPointHandlerObject.GetWaypointObject (curWayPoint);
                            // Arriving within the handler's radius advances to the next waypoint
                            // before the direction is taken.
                            if (Vector3.Distance (transform.position, targetObject.position) <= WayPointHandlerObject.radius)
                                GetNewWaypoint ();
                            targetDirection = WayPointHandlerObject.GetWaypointDirection (transform, curWayPoint);
                            CheckIfStuck ();
                        }
                    }
                    
                    // A melee enemy in range stops moving even while chasing.
                    if (ShouldMeleeFight ())
                        moveSpeed = 0;
                    
                    MovementY = moveSpeed;
                }
                else
                {
                    MovementY = 0;
                    // MoveTowards shifts the facing vector by at most 0.2 units per step, so the
                    // turn toward the player is gradual.
                    targetDirection = Vector3.MoveTowards (targetDirection, targetPlayerDirection, 0.2f);
                    // Melee enemies attack after the range delay; shooters attack exactly while
                    // aiming.
                    if (CurAttackType == CharacterClass.AttackType.Melee)
                        ShouldMeleeFight ();
                    else
                        isAttacking = isAiming;
                }
                // A zero vector has no look rotation, so turning is skipped.
                if (targetDirection != Vector3.zero)
                {
                    Quaternion targetRotationX = new Quaternion ();
                    targetRotationX.SetLookRotation (targetDirection, transform.up);
                    // Each step covers 20% of the remaining angle to the target rotation.
                    transform.localRotation = Quaternion.Slerp (transform.rotation, targetRotationX, 0.2f);
                }
            }
            else
            {
                // While the game is stopped the enemy idles and neither moves nor attacks.
                isAttacking = false;
                MovementY = 0;
                MainModel.animation.CrossFade ("idle");
            }
        }   
    }
    
    public virtual void  GetNewWaypoint()
    {
        if (WayPointHandlerObject != null)
        {
            curWayPoint = WayPointHandlerObject.SetNextWaypointIndex (curWayPoint);
            lastStuckCheckTime = Time.time;
        }
    }
    
    public virtual void  GetNearestWaypoint()
    {
        if (WayPointHandlerObject != null)
        {
            curWayPoint = WayPointHandlerObject.GetNearestWaypoint (transform);   
            lastStuckCheckTime = Time.time;
        }
    }
    
    public virtual void  CheckIfStuck()
    {   
        // Example: with stuckCheckTime 15 and the last waypoint change at t=10, the next waypoint
        // is taken once t passes 25.
        if (Time.time > (lastStuckCheckTime + stuckCheckTime))
            GetNewWaypoint ();
    }
    
    /// <summary>
    /// Returns true only for the Shooting attack type, with the player within shootPlayerRange and
    /// a clear ray; it also sets isAiming, which FixedUpdate copies into isAttacking.
    /// </summary>
    public virtual bool  ShouldShoot(Vector3 _direction)
    {
        bool state;
        if (CurAttackType == CharacterClass.AttackType.Shooting)
        {
            RaycastHit hit = new RaycastHit();
            if (Vector3.Distance (transform.position, Player.position) <= shootPlayerRange)
            {
                // The first object hit along the ray decides: a Wall, Explosive or Planet tag
                // blocks the shot, and a ray that hits nothing also means no aiming.
                if (Physics.Raycast (transform.position, _direction, out hit, shootPlayerRange))
                {
                    if (hit.transform.tag != "Wall" && hit.transform.tag != "Explosive" && hit.transform.tag != "Planet")
                    {
                        isAiming = true;
                        state = isAiming;
                    }
                    else
                    {
                        isAiming = false;
                    }
                }
                else
                {
                    isAiming = false;
                }
            }
            else
            {
                isAiming = false;
            }
        }   
        else
        {
            isAiming = false;
        }
        
        state = isAiming;
        return state;
    }

    public virtual bool  ShouldRun ()
    {
        if (Vector3.Distance (transform.position, Player.position) <= getPlayerRange)
        {
            RaycastHit hit = new RaycastHit();
            Vector3 targetDirection = Player.position - transform.position;
            // If the ray hits nothing, isRunning keeps its value from the previous call.
            if (Physics.Raycast (transform.position, targetDirection, out hit, getPlayerRange))
            {
                if (hit.transform.tag == "Wall" || hit.transform.tag == "Explosive" || hit.transform.tag == "Planet" )
                {
                    isRunning = false;
                }
                else
                {
                    isRunning = true;
                }
            }
        }
        else
        {
            isRunning = false;
        }   
        
        return isRunning;
    }

    public virtual void  ShouldRemove ()
    {
        if (!DontDestroyWhenNotSeen)
        {
            // Runs every step before the game-stopped check, so the distance removal applies even
            // while the game is stopped.
            float remove_distance = Vector3.Distance (transform.position, Player.position);
            if (remove_distance >= RemoveMeRange)
            {
                UnityEngine.Object.Destroy (this.gameObject);
            }
        }
    }

    /// <summary>
    /// Alternates phases by time: starting in the walk phase at t=0 with walkingTime 4 and
    /// thinkingTime 2, it returns true from t=4 and false again from t=6.
    /// </summary>
    public virtual bool  IsThinking()
    {
        float thinkTime = 0;
        if (isThinking)
            thinkTime = thinkingTime;
        else
            thinkTime = walkingTime;
        
        if (Time.time >= (lastThinkTime + thinkTime))
        {
            if (isThinking)
                isThinking = false;
            else
                isThinking = true;
            
            lastThinkTime = Time.time;
        }
        
        return isThinking;
    }
    
    /// <summary>
    /// Example: the player enters AttackDistance at t=5, and isAttacking becomes true from t=6;
    /// stepping out of range resets the delay.
    /// </summary>
    public virtual bool  ShouldMeleeFight()
    {
        float distance = Vector3.Distance (Player.transform.position, transform.position);
        if (distance < CurWeaponScript.AttackDistance)
        {
            if (!attackDelayStarted)
            {
                attackDelayStarted = true;
                attackDelayStart = Time.time;
            }

            attackDelayCounter = Time.time - attackDelayStart;
            
            if (attackDelayCounter >= attackDelayAmount)
                isAttacking = true;
            else
                isAttacking = false;
        }
        else
        {
            attackDelayStarted = false;
            isAttacking = false;
        }
        
        return isAttacking;
    }

    public override void  InflictDamage (DamageInfo damageObj)
    {
        base.InflictDamage (damageObj);
    }

    /// <summary>
    /// After the base handling, only objects not tagged Enemy get the hit effect and damage;
    /// DontRequireReceiver lets targets without InflictDamage ignore the message.
    /// </summary>
    public override void  MeleeActions (Collider _object)
    {
        base.MeleeActions (_object);
        if (_object.tag != "Enemy")
        {
            GameObject HitEffectObj = (GameObject)UnityEngine.Object.Instantiate (CurWeaponScript.HitEffect, _object.transform.position, _object.transform.rotation);
            DamageInfo damageInfo = new DamageInfo();
            damageInfo.DamageAmount = CurWeaponScript.DamageAmount;
            damageInfo.WeaponRefName = CurWeaponScript.ReferenceName;
            _object.SendMessage ("InflictDamage", damageInfo, SendMessageOptions.DontRequireReceiver);
        }
    }

    public override void  Death ()
    {
        var self = this;
        base.Death ();
        MovementX = 0;
        MovementY = 0;
        RotationX = 0;
        Transform ShadowObj = Helpers.FindTransform (this.transform, "Shadow");
        if (ShadowObj)
            ShadowObj.gameObject.SetActive (false);
        MainModel.animation.Play ("death", PlayMode.StopAll);
        // Weighted pick from 0–999: 900 and above (10%) gives clip 2, 500–899 (40%) gives clip 1
        // and the rest (50%) gives clip 0, so DeathSound needs three clips.
        int DeathSoundIndex = UnityEngine.Random.Range (0, 1000);
        if (DeathSoundIndex >= 900)
            DeathSoundIndex = 2;
        else if (DeathSoundIndex >= 500)
            DeathSoundIndex = 1;
        else if (DeathSoundIndex >= 0)
            DeathSoundIndex = 0;
        this.audio.minDistance = 2;
        this.audio.clip = DeathSound [DeathSoundIndex];
        this.audio.Play ();
        // The integer Range gives 0–29, so values 0–9 give a one-in-three drop chance.
        int CoinGenRand = (int)Mathf.Round (UnityEngine.Random.Range (0, 30));
        if (CoinGenRand < 10)
        {
            // The integer Range excludes its upper bound, so the index stays within
            // DropablePowerUps when the array has entries.
            int powerup_index = (int)Mathf.Round (UnityEngine.Random.Range (0, DropablePowerUps.Length));
            GameObject go_coin = (GameObject)UnityEngine.Object.Instantiate (DropablePowerUps [powerup_index], this.transform.position, this.transform.rotation);
        }
        // Both coroutines are timed to finish before the object is destroyed at 1.5 seconds.
        StartCoroutine_Auto (self.ApplyDeathEffect());
        StartCoroutine_Auto (self.RemoveColliders());
        GoalTracker.Track (ReferenceName, gameObject);
        // A second GoalTracker key combines the damage source and the reference name, joined by an
        // underscore.
        GoalTracker.Track (DamageInflictionFrom + "_" + ReferenceName, gameObject);
        UnityEngine.Object.Destroy (this.gameObject, 1.5f);
    }
    
    /// <summary>
    /// After 0.5 seconds, disables every child collider and zeroes the rigidbody's linear and
    /// angular velocity.
    /// </summary>
    private System.Collections.IEnumerator RemoveColliders ()
    {
        yield return new WaitForSeconds (0.5f);
        UnityEngine.Component[] colliders = this.GetComponentsInChildren (typeof(Collider));
        int bounds = 0;
        UnityEngine.Component[] enumerator = colliders;
        for (; bounds < enumerator.Length; bounds++)
        {
            Collider c = (Collider)enumerator [bounds];
            c.enabled = false;
        }
        this.rigidbody.velocity = Vector3.zero;
        this.rigidbody.angularVelocity = Vector3.zero;
    }
    
    /// <summary>
    /// At 0.6 seconds, spawns the death effect 1.5 units down along the enemy's up axis and 3 units
    /// back along its forward axis; at 0.7 seconds, hides every child renderer.
    /// </summary>
    private System.Collections.IEnumerator ApplyDeathEffect ()
    {
        yield return new WaitForSeconds (0.6f);
        if (this.DeathEffect != null)
            UnityEngine.Object.Instantiate (this.DeathEffect, this.transform.localPosition - 1.5f * this.transform.up - 3 * this.transform.forward, this.transform.localRotation);
        yield return new WaitForSeconds (0.1f);
        UnityEngine.Component[] renderers = this.GetComponentsInChildren (typeof(Renderer));
        int i = 0;
        UnityEngine.Component[] enumerator1 = renderers;
        for (; i < enumerator1.Length; i++)
        {
            Renderer r = (Renderer)enumerator1 [i];
            r.enabled = false;
        }
    }
}
