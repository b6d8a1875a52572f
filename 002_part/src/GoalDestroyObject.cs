/*
 * Goal subtype that adds no behaviour beyond the base Goal.
 */
using System;
using UnityEngine;

[Serializable]
public class GoalDestroyObject : Goal
{
	
	
}
