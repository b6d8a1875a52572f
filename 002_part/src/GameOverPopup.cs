/*
 * Slides the retry, quit and revive buttons, plus the revive popup, between parked positions and a
 * shared centre using iTween. ResetPOS parks all four objects. ShowBtns moves them to the centre
 * and triggers the popup's StartAnimation when its move completes. HideBtns moves them back to the
 * parked positions. Both first remove any iTween components still on the objects, so a new call
 * replaces a move that is still running.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class GameOverPopup : MonoBehaviour
{
	public GameObject RetryBtn;
	
	public GameObject QuitBtn;
	
	public GameObject reviveBtn;
	
	public GameObject reviveBtnPopup;
	
	
	public virtual void Awake ()
	{
		ResetPOS();
	}

	
	public virtual void ResetPOS ()
	{
		// Retry is parked one unit right, quit one unit left, and both revive objects one unit
		// down. HideBtns returns them to these same spots.
		RetryBtn.transform.position = new Vector3(1, 0, 3);
		QuitBtn.transform.position = new Vector3(-1, 0, 3);
		reviveBtn.transform.position = new Vector3(0, -1, 3);
		reviveBtnPopup.transform.position = new Vector3(0, -1, 3);
	}

	
	public virtual void ShowBtns (int delay)
	{
		// Running ResetPOS after StopTweens means every show starts from the parked spots, even if
		// a hide was still under way.
		StopTweens();
		ResetPOS();
		GameObject retryBtn = RetryBtn;
		Hash retryArgs = new Hash();
		retryArgs.Add("position", new Vector3(0, 0, 3));
		retryArgs.Add("time", 1);
		retryArgs.Add("delay", delay);
		iTween.MoveTo(retryBtn, retryArgs);
		GameObject quitBtn = QuitBtn;
		Hash quitArgs = new Hash();
		quitArgs.Add("position", new Vector3(0, 0, 3));
		quitArgs.Add("time", 1);
		quitArgs.Add("delay", delay);
		iTween.MoveTo(quitBtn, quitArgs);
		GameObject revive = reviveBtn;
		Hash reviveArgs = new Hash();
		reviveArgs.Add("position", new Vector3(0, 0, 3));
		reviveArgs.Add("time", 1);
		reviveArgs.Add("delay", delay);
		iTween.MoveTo(revive, reviveArgs);
		GameObject revivePopup = reviveBtnPopup;
		Hash revivePopupArgs = new Hash();
		// The popup stops at z 4 rather than 3, so its depth differs from the buttons.
		revivePopupArgs.Add("position", new Vector3(0, 0, 4));
		revivePopupArgs.Add("time", 1);
		revivePopupArgs.Add("delay", delay);
		// With no oncompletetarget set, iTween sends StartAnimation to the popup object itself.
		revivePopupArgs.Add("oncomplete", "StartAnimation");
		iTween.MoveTo(revivePopup, revivePopupArgs);
	}

	
	public virtual void HideBtns (int delay)
	{
		// Unlike ShowBtns, this does not reset positions, so each button moves from wherever it
		// currently is.
		StopTweens();
		GameObject retryBtn = RetryBtn;
		Hash retryArgs = new Hash();
		retryArgs.Add("position", new Vector3(1, 0, 3));
		retryArgs.Add("time", 1);
		retryArgs.Add("delay", delay);
		iTween.MoveTo(retryBtn, retryArgs);
		GameObject quitBtn = QuitBtn;
		Hash quitArgs = new Hash();
		quitArgs.Add("position", new Vector3(-1, 0, 3));
		quitArgs.Add("time", 1);
		quitArgs.Add("delay", delay);
		iTween.MoveTo(quitBtn, quitArgs);
		GameObject revive = reviveBtn;
		Hash reviveArgs = new Hash();
		reviveArgs.Add("position", new Vector3(0, -1, 3));
		reviveArgs.Add("time", 1);
		reviveArgs.Add("delay", delay);
		iTween.MoveTo(revive, reviveArgs);
		GameObject revivePopup = reviveBtnPopup;
		Hash revivePopupArgs = new Hash();
		revivePopupArgs.Add("position", new Vector3(0, -1, 3));
		revivePopupArgs.Add("time", 1);
		revivePopupArgs.Add("delay", delay);
		iTween.MoveTo(revivePopup, revivePopupArgs);
	}

	
	private void StopTweens ()
	{
		// Destroying an object's iTween component cancels its running tween. Objects without one
		// are skipped.
		iTween retryTween = (iTween)RetryBtn.GetComponent(typeof(iTween));
		if (retryTween != null)
		{
			Object.Destroy(retryTween);
		}
		iTween quitTween = (iTween)QuitBtn.GetComponent(typeof(iTween));
		if (quitTween != null)
		{
			Object.Destroy(quitTween);
		}
		iTween reviveTween = (iTween)reviveBtn.GetComponent(typeof(iTween));
		if (reviveTween != null)
		{
			Object.Destroy(reviveTween);
		}
		iTween revivePopupTween = (iTween)reviveBtnPopup.GetComponent(typeof(iTween));
		if (revivePopupTween != null)
		{
			Object.Destroy(revivePopupTween);
		}
	}
}
