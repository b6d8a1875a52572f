/*
 * Carny enemy that, only when its gun is a launcher, sets the shoot animation to blend and play
 * once.
 */
using UnityEngine;

[System.Serializable]
public class FortuneTeller : CarnyAI
{
    public override void Start()
    {
		base.Start();
		 if(CurGunScript.isLauncher) {
	       MainModel.animation["shoot"].blendMode = AnimationBlendMode.Blend;
   	    MainModel.animation["shoot"].wrapMode = WrapMode.Once;
        }
    }
}
