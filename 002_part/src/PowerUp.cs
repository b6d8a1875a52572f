using UnityEngine;

/// <summary>
/// A pickup tagged "Powerup": the coins enemies drop, the keys spawners drop for the boss doors,
/// the goals' collectables and the boss's item. MainPlayer sends ApplyPowerUp when it touches one.
/// </summary>
[System.Serializable]
public class PowerUp : MonoBehaviour
{
	// The name goals, the Tutorial and HintProgress count, for example "HintKey".
	public string TrackRefName = "null";
	public int CoinAmount = 0;

	public virtual void ApplyPowerUp(GameObject player)
	{
		GameData.AddCoins(CoinAmount);
		GoalTracker.Track(TrackRefName, gameObject);
		Destroy(gameObject);
	}
}
