/*
 * Projectile weapon whose effect follows the launch point: it spawns shootEffect at LaunchPOS,
 * parents it there, and destroys it after 0.7 seconds.
 */
using UnityEngine;

public class Telekinesis : ProjectileWeapon
{
        public override void TriggerEffect(GameObject LaunchPOS)
        {
            //spawn an effect
            if (shootEffect != null)
            {
                GameObject TempObj = (GameObject)GameObject.Instantiate(shootEffect, LaunchPOS.transform.position, LaunchPOS.transform.rotation); 
                TempObj.transform.parent = LaunchPOS.transform;
                GameObject.Destroy(TempObj, 0.7f);
            }
        
    }
}
