/*
 * Rapid-fire weapon that also spins a barrel animation, which starts with the start sound and
 * stops one second after the end sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class GatlingGun : RapidFireWeapon
{
    public GameObject gunAniPath;

    new void Start()
    {
        base.Start();
        gunAniPath.animation.Stop();
    }

    //override start sound, end sound, and add a custom update!
    public override void StartSound()
    {
        base.StartSound();
        gunAniPath.animation.Play();
    }

    public override void EndSound()
    {
        base.EndSound();
        StartCoroutine(StopAni()); 
    }

    public new IEnumerator StopAni(){
        yield return new WaitForSeconds(1);
        // If StartSound ran during the wait, hasStarted is true again, so the spin keeps going.
        if (!hasStarted)
            gunAniPath.animation.Stop();
    }
}
