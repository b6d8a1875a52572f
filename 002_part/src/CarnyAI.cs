using UnityEngine;

/// <summary>
/// Carnival enemy; each kill is recorded under "Carney", which the level's bonus coins count.
/// </summary>
[System.Serializable]
public class CarnyAI : AIController {
	
	public override void Death() {
		base.Death();
		
		// Track Goal
		GoalTracker.Track("Carney",gameObject);
		// Records a second goal keyed by damage source, for example "Fire_Carney" if
		// DamageInflictionFrom is "Fire".
		GoalTracker.Track(DamageInflictionFrom + "_Carney",gameObject);
	}
}
