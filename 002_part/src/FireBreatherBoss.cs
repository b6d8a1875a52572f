/*
 * Fire breather boss built on BossAI. After a taunt it fires FauxFireBullet from LaunchPOS at a
 * fixed rate while isAttacking is set. On death it stops its fire particles and plays the death
 * animation and camera; CompleteDeath does the removal and drop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FireBreatherBoss : BossAI {
    
    public GameObject LaunchPOS;
    public GameObject FireEffectPath;
    public GameObject FauxFireBullet;
    
    public float bulletFireRate = 0.25f;
    private float startTime;
    
    
    public override void Start()
    {
        base.Start();
        DisableEffect();
        StartCoroutine(ShowTaunt());
   		// Starting at the current time lets the first shot fire on the first attacking step.
   		startTime = Time.time;
    }

    public override void  FixedUpdate ()
    {
        base.FixedUpdate ();


        // FIRE BULLET
        if (isAttacking && startTime <= Time.time)
        {
            // startTime holds the next allowed shot time: with bulletFireRate 0.25, a shot at 3.0
            // s blocks the next until 3.25 s, so at most four bullets fire per second.
            startTime = Time.time + bulletFireRate;
            ShootIt();
        }
    }
    
    /// <summary>
    /// Turns fire particle emission on; DisableEffect turns it off and runs at Start, after the
    /// taunt and at Death.
    /// </summary>
    public virtual void EnableEffect()
    {
        FireEffectPath.particleEmitter.emit = true;
    }
    
    public virtual void DisableEffect()
    {
        FireEffectPath.particleEmitter.emit = false;

        
    }
    
    public virtual void ShootIt()
    {
        Instantiate(FauxFireBullet, LaunchPOS.transform.position, LaunchPOS.transform.rotation);
        
        
    }
    

    /// <summary>
    /// Holds the boss still for 5.5 s while the taunt sound, camera and animation play, then
    /// resumes turning with the "attack" animation and the fire effect off.
    /// </summary>
    public virtual IEnumerator ShowTaunt()
    {
        isReady = false;
        yield return new WaitForSeconds(.5f);
        
        audio.clip = BossTauntSound;
        audio.Play();
        
        (BossCameraObject.GetComponent(typeof(BossCamera)) as BossCamera).CameraShowTaunt();
        
         BossAnimationPath.animation.Play("taunt");
               
        yield return new WaitForSeconds(5);
        
        isReady = true;
        
        BossAnimationPath.animation.Play("attack");
        
        
        
        DisableEffect();
        
    }
    
    public override void Death()
    {
        //STANDARD #################
        base.Death();
        
        DisableEffect();
        StartCoroutine(DeathAni());
        
    }
    
    
    /// <summary>
    /// Plays the sound, the "death" animation and the death camera 0.5 s after Death; it removes
    /// nothing itself.
    /// </summary>
    public virtual IEnumerator DeathAni()
    {
        yield return new WaitForSeconds(.5f);
        
        audio.clip = DeathSound;
        audio.Play();
        
        BossAnimationPath.animation.Play("death");
        
         (BossCameraObject.GetComponent(typeof(BossCamera)) as BossCamera).CameraShowDeath(5, 0, string.Empty);
    }
    
    /// <summary>
    /// Runs FinishDeath, then DropCollectableItem so the collectable's collider is enabled after
    /// DisableColliders, then counts the achievement.
    /// </summary>
    public virtual void CompleteDeath()
    {
        FinishDeath();
        DropCollectableItem();
        AchievementTracker.TrackAchievementSet("Breath Freshener", 1);
    }
    
    public virtual void StartAttack()
    {
    
    }

    public virtual void TriggerAttack()
    {
    
    }

    public virtual void TriggerWeaponEffect()
    {
    
    }
}
