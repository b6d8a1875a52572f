using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightningBolt : Spike
{
    public float timeTillExplode;
    public GameObject explosionEffect;

    //set our timer!
    public LightningBolt()
    {
        timeTillExplode = 0.5f;
    }

	new void Start ()
    {
        StartCoroutine(BlowUp());
	}

    //should make the thing wait for a set duration before blowing up
    public new IEnumerator BlowUp()
    {
        // The fuse is half a second, and removal follows 0.5 seconds later, so a bolt exists for
        // about one second. Damage comes from Spike.
        yield return new WaitForSeconds(timeTillExplode);

        GameObject.Instantiate(explosionEffect, gameObject.transform.position, gameObject.transform.rotation);
        //destroy ourselves
        GameObject.Destroy(gameObject, 0.5f);
    }
}
