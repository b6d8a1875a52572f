/*
 * Trigger that sends InflictDamage, carrying DamageAmount (10 by default) and the weapon name
 * Spike, to any Player- or Enemy-tagged object that enters it.
 */
using UnityEngine;

public class Spike : MonoBehaviour
{
    public float DamageAmount;

    public Spike()
    {
        DamageAmount = 10f;
    }

    new void OnTriggerEnter(Collider other)
    {
        // Other tags are ignored, and a target with no InflictDamage receiver raises no error.
        if ( (other.transform.tag == "Player") || (other.transform.tag == "Enemy"))
        {
            //do reg damage
            DamageInfo tempDamageInfo = new DamageInfo();
            // set damage amount
            tempDamageInfo.DamageAmount = DamageAmount;
            // set weapon ref
            tempDamageInfo.WeaponRefName = "Spike";
            // send info
            other.transform.SendMessage("InflictDamage",tempDamageInfo,SendMessageOptions.DontRequireReceiver);
        }
    }
}
