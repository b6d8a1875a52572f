using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class RapidFireWeapon : ProjectileWeapon
{
    public AudioClip StartAudio;
    public AudioClip EndAudio;
    public AudioClip LoopAudio;
    protected bool isLooping;
    protected bool hasStarted;
    protected bool hasEnded;

    public RapidFireWeapon()
    {
        // It starts out as ended, so Update plays no end sound before any firing.
        hasEnded = true;
    }

    public virtual void StartSound()
    {   
        audio.clip = StartAudio;
        audio.loop = false;
        audio.Play();

        //mark them as having started / rev
        hasEnded = false;
        hasStarted = true;
        isLooping = false;
    }

    public virtual void EndSound()
    {
        audio.clip = EndAudio;
        audio.loop = false;
        audio.Play();

        //mark them as finished
        hasStarted = false;
        hasEnded = true;
        isLooping = false;
    }

    new void Update()
    {
        //if they are attacking and haven't started, play the revup sound
        if ((isAttacking == true) && (hasStarted == false))
        {
            // The sound has three phases: the start clip plays once, then a loop plays while
            // attacking, then the end clip plays on release.
            StartSound();
        }


        //if they are not attacking & havent finished play the end sound
        if ((isAttacking == false) && (hasEnded == false))
        {
            hasStarted = false;
            EndSound();
        }

        //if  audio has finished and they are firing, lets play the looping one!
        if ((audio.isPlaying == false) && (hasStarted == true) && (isLooping == false))
        {
            isLooping = true;
            audio.clip = LoopAudio;
            audio.loop = true;
            audio.Play();
        }
        //if the end sound finished, mark is as stopped
        else if ((audio.isPlaying == false) && (hasEnded == true))
        {
            // Once the end clip has finished, the source is stopped.
            audio.Stop();
        }
            
    }
}
