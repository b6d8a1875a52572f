using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeBall : Spike
{
    public float timeTillExplode;
    public GameObject explosionEffect;

    //set our timer!
    public SpikeBall()
    {
        timeTillExplode = 1f;
    } 

	new void Start ()
    {
        StartCoroutine(BlowUp());
	}

    //should make the thing wait for a set duration before blowing up
    public new IEnumerator BlowUp()
    {
        // Waits timeTillExplode seconds (1 by default) and spawns the explosion. The ball keeps
        // dealing Spike damage until it is removed 0.5 seconds later.
        yield return new WaitForSeconds(timeTillExplode);
       
        GameObject.Instantiate(explosionEffect, gameObject.transform.position, gameObject.transform.rotation);
        //destroy ourselves
        GameObject.Destroy(gameObject, 0.5f);
    }
}
