/*
 * Projectile weapon that fires a continuous flame: while isAttacking is true, Update turns on the
 * child particle emitter and its sound, and once isAttacking turns false it turns both off again.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class FlameGun : ProjectileWeapon
{
    new void Start()
    {
        // The emitter is taken from the children of shootEffect and starts switched off.
        emitterPath = (ParticleEmitter)shootEffect.gameObject.GetComponentInChildren(typeof(ParticleEmitter));
        emitterPath.emit = false;
    }
    /// <summary>
    /// Left empty, so no one-shot shoot effect is spawned for this weapon.
    /// </summary>
    public override void TriggerEffect(GameObject launchPOS)
    {
    }

    new void Update()
    {
        bool turnedOn = true;
        if (emitterPath != null)
        {
            if (isAttacking == true)
            {
                // Sound and emission start only on the frame the emitter switches on, not on every
                // frame.
                if (emitterPath.emit == false)
                {
                    if (audio.isPlaying == false)
                        audio.Play();

                    emitterPath.emit = true;
                }
            
            }
            else if ((isAttacking == false) && (emitterPath.emit == turnedOn))
            {
                emitterPath.emit = false;
                audio.Stop();
            }
        }
        
    }
    private ParticleEmitter emitterPath;
}
