using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KnockOutBall : MonoBehaviour
{
    public GameObject KnockOutObj;
    public float timeTillExplode;
    public GameObject explosionEffect;
    public KnockOutBall()
    {
        timeTillExplode = 1;
    }

	new void Start ()
    {
        StartCoroutine(BlowUp());
	}

    //should make the thing wait for a set duration before blowing up
    public IEnumerator BlowUp()
    {
        // The ball lives for timeTillExplode seconds plus 1 more after the explosion spawns.
        yield return new WaitForSeconds(timeTillExplode);
        GameObject.Instantiate(explosionEffect, gameObject.transform.position, gameObject.transform.rotation);
        //destroy ourselves
        GameObject.Destroy(gameObject, 1);
    }

    //on contact apply part of the effect
    new void OnTriggerEnter(Collider obj)
    {
        // Players already knocked out are skipped, so one stun cannot stack another KnockOut.
        // Player-tagged objects need a CharacterClass.
        if ((obj.transform.tag == "Player") && (((CharacterClass)obj.GetComponent(typeof(CharacterClass))).GetKnockedOut() == false))
        {
               //spawn in the particle effect
            GameObject TempObj = (GameObject)Instantiate(KnockOutObj, Vector3.zero,Quaternion.identity);
            //parent it where we hit
            TempObj.transform.parent = obj.transform;
            // A zero local offset puts the KnockOut at the player's pivot, and KnockOut.Start
            // reads that parent.
            TempObj.transform.localPosition = Vector3.zero;
            TempObj.transform.localRotation = Quaternion.identity;
        }
    }
}
