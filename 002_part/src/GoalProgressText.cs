/*
 * Floating pair of numbers. Show writes the first two array values, then iTween moves the object
 * up 8 units over one second and calls RemoveIt, which destroys it half a second later.
 */
using System;
using UnityEngine;

[Serializable]
public class GoalProgressText : MonoBehaviour
{
	public TextMesh topText;
	public TextMesh bottomText;
	public virtual void Start()
	{
		topText.renderer.material.color = Color.yellow;
		bottomText.renderer.material.color = Color.yellow;
	}

	/// <summary>
	/// Expects amount to hold at least two elements.
	/// </summary>
	public virtual void Show(int[] amount)
	{
		this.topText.text = System.String.Empty + amount[0];
		this.bottomText.text = System.String.Empty + amount[1];
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("time", 1);
		args.Add("y", 8);
		args.Add("ease", "EaseOutQuad");
		args.Add("oncomplete", "RemoveIt");
		args.Add("oncompletetarget", gameObject);
		iTween.MoveBy(gameObject, args);
	}

	public virtual void RemoveIt()
	{
		Destroy(gameObject, 0.5f);
	}
}
