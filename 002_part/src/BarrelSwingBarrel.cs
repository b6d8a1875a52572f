/*
 * Damages players or enemies that enter this trigger, choosing the amount by the target's tag, and
 * plays the attached audio on each hit.
 */
using UnityEngine;

public class BarrelSwingBarrel : MonoBehaviour
{
    public float PlayerDamageAmount;
    public float EnemyDamageAmount;

    /// <summary>
    /// By default a player takes 10 damage and an enemy takes 100.
    /// </summary>
    public BarrelSwingBarrel()
    {
        PlayerDamageAmount = 10f;
        EnemyDamageAmount = 100f;
    }

    public new void OnTriggerEnter(Collider other)
    {
        // Objects with any other tag are ignored, and a target without an InflictDamage receiver
        // raises no error.
        if ( (other.transform.tag == "Player") || (other.transform.tag == "Enemy"))
        {
            //do reg damage
            DamageInfo tempDamageInfo = new DamageInfo();
            // set damage amount
            tempDamageInfo.DamageAmount = (other.transform.tag == "Player")? PlayerDamageAmount: EnemyDamageAmount;
            // set weapon ref
            tempDamageInfo.WeaponRefName = "BarrelSwing";
            // send info
            other.transform.SendMessage("InflictDamage",tempDamageInfo,SendMessageOptions.DontRequireReceiver);
            //play sound
            audio.Play();
        }
    }
}
