/*
 * Groups enemy prefabs into five tiers in one serializable class, so Unity's Inspector can edit
 * them as a single field.
 */
using System;

[Serializable]
public class EnemyTierArray {
	public UnityEngine.GameObject[] TierOne;
	public UnityEngine.GameObject[] TierTwo;
	public UnityEngine.GameObject[] TierThree;
	public UnityEngine.GameObject[] TierFour;
	public UnityEngine.GameObject[] TierFive;
}
