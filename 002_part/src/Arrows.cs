using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Arrows : Spike
{
    public float timeTillExplode;
    public GameObject explosionEffect;

    //set our timer!
    public Arrows()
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
        // Waits timeTillExplode seconds and spawns the explosion. The arrow stays 0.5 seconds
        // longer before it is destroyed.
        yield return new WaitForSeconds(timeTillExplode);

        GameObject.Instantiate(explosionEffect, gameObject.transform.position, gameObject.transform.rotation);
        //destroy ourselves
        GameObject.Destroy(gameObject, 0.5f);
    }
}
