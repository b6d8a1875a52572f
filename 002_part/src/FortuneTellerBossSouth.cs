/// <summary>
/// Runs the base boss's finish-death and item drop, then sets the "O Fortuna" achievement to 1.
/// </summary>
[System.Serializable]
public class FortuneTellerBossSouth : FortuneTellerBoss {
	public override void FinishDeathAndDrop() {
		// Override
		base.FinishDeathAndDrop();
		
		// Finish achievement
 		AchievementTracker.TrackAchievementSet("O Fortuna",1);
	}
}
