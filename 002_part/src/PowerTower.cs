/*
 * Explodes and destroys itself once every object in TargetArray is inactive, checking again on
 * each physics step until then.
 */
using UnityEngine;

public class PowerTower : MonoBehaviour
{
    public GameObject[] TargetArray;
    public GameObject ExlopsionEffect;
    bool isDead = new bool();

    new void Start()
    {
    }

    public void CheckTargets()
    {
        bool turnedOn = true;
        int toCheck = 0;
         
        //check all targets to see if they are all dead    
        foreach(GameObject obj in TargetArray)
        {   
            // Counts the targets that are still active; an empty TargetArray counts zero, so the
            // tower dies at once.
            if (obj.activeSelf == turnedOn)
                toCheck++;
        }
        
        if (toCheck == 0) Death();
    }

    new void FixedUpdate()
    {
        if (!isDead)
            CheckTargets();
        
    }

    public void Death()
    {
        // Set before Destroy, which waits for the end of the frame, so later FixedUpdate calls in
        // that frame don't spawn a second explosion.
        isDead = true;
        //play any effects
        Instantiate(ExlopsionEffect,transform.position,transform.rotation);
        //die
        Destroy(gameObject);
    }
}
