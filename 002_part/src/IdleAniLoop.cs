using UnityEngine;

/// <summary>
/// Loops idleAnimation on the model it is added to, as the character select display does for the
/// model it shows.
/// </summary>
[System.Serializable]
public class IdleAniLoop : MonoBehaviour
{
	public AnimationClip idleAnimation;

	public virtual void Start()
	{
		// The clip is assigned right after AddComponent, which is before Start runs.
		if (idleAnimation != null && animation != null)
		{
			animation.AddClip(idleAnimation, "idle");
			animation["idle"].wrapMode = WrapMode.Loop;
			animation.Play("idle");
		}
	}
}
