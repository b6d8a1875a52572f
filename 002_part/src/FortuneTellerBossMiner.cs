/// <summary>
/// Runs the base boss's finish-death and item drop, then sets the "Lightning Rod" achievement to 1.
/// </summary>
[System.Serializable]
public class FortuneTellerBossMiner : FortuneTellerBoss {
	public override void FinishDeathAndDrop() {
		// Override
		base.FinishDeathAndDrop();
		
		// Finish achievement
 		AchievementTracker.TrackAchievementSet("Lightning Rod",1);
	}
}
