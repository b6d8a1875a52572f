/*
 * Clown boss built on BossAI: after a taunt it faces the player and throws pies, and on death it
 * plays its sequence, finishes the BossAI death and drops the collectable.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClownBoss : BossAI
{
    
    
    //PIE THROW
    public GameObject ClownPath;
    public GameObject[] PieThrowPos;
    public AnimationClip ClownDanceAni;
    public AnimationClip ClownThrowAni;

    public GameObject PieAmmo;
    public int PieDamageAmount = 20;
    
       
    /// <summary>
    /// The dance loops through the clip's own wrap mode; the throw clip is registered as "attack"
    /// on ClownPath, separate from the boss body's "attack" clip.
    /// </summary>
    public override void Start()
    {
        // STANDARD ##################
        base.Start();
        // ###########################
        ClownDanceAni.wrapMode = WrapMode.Loop;
        // CLOWN CODE ######################
        ClownPath.animation.AddClip(ClownDanceAni, "dance");
        ClownPath.animation.AddClip(ClownThrowAni, "attack");
        StartCoroutine(ShowTaunt());
    }
    
    /// <summary>
    /// Holds the boss still for 5.5 s: a 0.5 s wait, then the taunt sound, camera and animations,
    /// then 5 s more before turning and the attack loop resume.
    /// </summary>
    public virtual IEnumerator ShowTaunt()
    {
        isReady = false;
        yield return new WaitForSeconds(.5f);
        
        audio.clip = BossTauntSound;
        audio.Play();
        
        (BossCameraObject.GetComponent(typeof(BossCamera)) as BossCamera).CameraShowTaunt();
        
         BossAnimationPath.animation.Play("taunt");
        ClownPath.animation.Play("dance");
        yield return new WaitForSeconds(5);
        
        isReady = true;
         BossAnimationPath.animation.Play("attack");
    }
    
    public override void Death()
    {
        //STANDARD #################
        base.Death();
        
        StartCoroutine(DeathAni());
        
    }
    
    
    /// <summary>
    /// Sound and the death camera start 0.5 s after Death. Two seconds later FinishDeath runs
    /// before DropCollectableItem, so the collectable's collider is re-enabled after all colliders
    /// were turned off.
    /// </summary>
    public virtual IEnumerator DeathAni()
    {
        yield return new WaitForSeconds(.5f);
        
        audio.clip = DeathSound;
        audio.Play();
        
         (BossCameraObject.GetComponent(typeof(BossCamera)) as BossCamera).CameraShowDeath(5, 0, string.Empty);
        
        yield return new WaitForSeconds(2);
        
        FinishDeath();
        DropCollectableItem();
        AchievementTracker.TrackAchievementSet("Clown Crusher", 1);
    }
    
    public virtual void StartAttack()
    {
        ClownPath.animation.Play("attack");
    }

    /// <summary>
    /// Spawns one PieAmmo at each PieThrowPos and sends each one PieDamageAmount through
    /// SetDamageAmount.
    /// </summary>
    public virtual void TriggerAttack()
    {
        foreach(GameObject pos in PieThrowPos) {
            GameObject fireTrail = Instantiate(PieAmmo, pos.transform.position, pos.transform.rotation) as GameObject;
			fireTrail.SendMessage("SetDamageAmount", PieDamageAmount);
        }
    }

    public virtual void TriggerWeaponEffect()
    {
    }
}
