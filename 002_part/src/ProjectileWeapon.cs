/*
 * Weapon base for guns: TriggerEffect spawns shootEffect at the pose of shootEffectPosition, and
 * subclasses override it to change or drop that effect.
 */
using UnityEngine;

public class ProjectileWeapon : Weapon
{
    public GameObject shootEffect;
    public GameObject shootEffectPosition;
    public bool isLauncher;
    public GameObject launchedItem;

    new public void Start()
    {
        base.Start();      
    }
    public virtual void TriggerEffect(GameObject launchPOS)
    {
        //spawn an effect
        if (shootEffect != null)
        {
            // shootEffectPosition must be set whenever shootEffect is.
            GameObject TempObj = (GameObject)GameObject.Instantiate(shootEffect, shootEffectPosition.transform.position, shootEffectPosition.transform.rotation); 
        }
    }

}
