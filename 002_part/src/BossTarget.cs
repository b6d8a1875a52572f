/*
 * Tracks a destructible target's health, swaps its texture as health falls through quarter bands,
 * and after reaching zero plays an effect and deactivates the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossTarget : MonoBehaviour {
    
    private bool isDestroyed;
    
    public float MaxHealth = 50f;
    public float CurHealth = 50f;
    public GameObject DestroyEffect;
    public Texture[] DamagedTargets;

    /// <summary>
    /// DamagedTargets needs at least three entries. With MaxHealth 50, health above 37.5 shows
    /// index 0, above 25 index 1, and above 12.5 index 2; below that it shows index 3 if present,
    /// else index 2. A 10-damage hit from 50 stays on index 0, and a second hit to 30 switches to
    /// index 1.
    /// </summary>
    public virtual void InflictDamage(DamageInfo damageInfo)
    {
        if(!isDestroyed) {
            
        	CurHealth -= damageInfo.DamageAmount;
        	
        	if(CurHealth <= MaxHealth * .75f && CurHealth > MaxHealth * .5f)
        		renderer.material.mainTexture = DamagedTargets[1];
       		else if(CurHealth <= MaxHealth * .5f && CurHealth > MaxHealth * .25f)
        		renderer.material.mainTexture = DamagedTargets[2];
       		else if(CurHealth <= MaxHealth * .25f) {
        		if(DamagedTargets.Length > 3)
        			renderer.material.mainTexture = DamagedTargets[3];
        		else
        			renderer.material.mainTexture = DamagedTargets[2];
       		} else 
        		renderer.material.mainTexture = DamagedTargets[0];
        	
        	// Clamped at zero and latched by isDestroyed, so later hits are ignored and Destroy
        	// starts only once.
        	if(CurHealth <= 0) {
	        	CurHealth = 0;
	        	isDestroyed = true;
	        	StartCoroutine(Destroy());
	        }
    	}
    }

    /// <summary>
    /// Waits 0.6 s, spawns DestroyEffect if set, waits 0.1 s more, then deactivates the object.
    /// </summary>
    public virtual IEnumerator Destroy()
    {
    
 		yield return new WaitForSeconds(.6f);
    	
        if(DestroyEffect)
            Instantiate(DestroyEffect, transform.position, transform.rotation);

        yield return new WaitForSeconds(.1f);;
        
            gameObject.SetActive(false);
       
        
    }
}
