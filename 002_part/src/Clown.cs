/*
 * Carny enemy whose shoot animation blends over other animation and plays once; its other
 * overrides only pass through to CarnyAI.
 */
using UnityEngine;

[System.Serializable]
public class Clown : CarnyAI
{
    public AnimationClip DanceAnimation;
    
    public override void Start()
    {
        base.Start();

        MainModel.animation["shoot"].blendMode = AnimationBlendMode.Blend;
        MainModel.animation["shoot"].wrapMode = WrapMode.Once;

    }

    public override void StartShootingAni()
    {
        base.StartShootingAni();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override void TriggerAttack()
    {
        base.TriggerAttack();
    }
}
