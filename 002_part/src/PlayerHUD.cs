using UnityEngine;

/// <summary>
/// The in-level HUD, tagged "HUD": timer, health bar and enemy health, the touch controls, and the
/// game-over popup and end screen that the GameMaster asks for by message.
/// </summary>
[System.Serializable]
public class PlayerHUD : MonoBehaviour
{
	//SET WITHIN UNITY
	public GUIText timer;
	public GUITexture healthBar;
	public GameObject EnemyHealth;
	
	//Touch controls: each stick object holds the pad and its background
	public GameObject LeftSticks;
	public GameObject RightSticks;
	public GameObject WeaponToggle;
	
	//Game over: the popup (GameOverPopup) starts inactive, with one title per cause
	public GameObject GameOverPopupObj;
	public GameObject TimeUpTitle;
	public GameObject DeathTitle;
	
	//Win: the end screen prefab (EndScreenManager)
	public GameObject EndScreen;
	
	private GameOverPopup TheGameOverPopup;
	
	public virtual void Awake()
	{
		TheGameOverPopup = (GameOverPopup)GameOverPopupObj.GetComponent(typeof(GameOverPopup));
	}
	
	#region Touch Controls
	
	public virtual void ShowLeftSticks()
	{
		LeftSticks.SetActive(true);
	}
	
	public virtual void HideLeftSticks()
	{
		LeftSticks.SetActive(false);
	}
	
	public virtual void ShowRightSticks()
	{
		RightSticks.SetActive(true);
	}
	
	public virtual void HideRightSticks()
	{
		RightSticks.SetActive(false);
	}
	
	public virtual void ShowWeaponToggle()
	{
		WeaponToggle.SetActive(true);
	}
	
	public virtual void HideWeaponToggle()
	{
		WeaponToggle.SetActive(false);
	}
	
	#endregion Touch Controls
	
	#region Timer
	
	public virtual void MakeTimeRed()
	{
		timer.material.color = Color.red;
	}
	
	public virtual void MakeTimeWhite()
	{
		timer.material.color = Color.white;
	}
	
	#endregion Timer
	
	#region Game Over
	
	public virtual void ShowGameOverTimeUp()
	{
		TimeUpTitle.SetActive(true);
		ShowGameOver();
	}
	
	public virtual void ShowGameOverDeath()
	{
		DeathTitle.SetActive(true);
		ShowGameOver();
	}
	
	// The buttons slide in a second after the title shows.
	private void ShowGameOver()
	{
		GameOverPopupObj.SetActive(true);
		ShowGameOverBtns(1);
	}
	
	/// <summary>
	/// Slides the retry, quit and revive buttons in or out, e.g. out while a coin dialog is up.
	/// </summary>
	public virtual void ShowGameOverBtns(int delay)
	{
		TheGameOverPopup.ShowBtns(delay);
	}
	
	public virtual void HideGameOverBtns(int delay)
	{
		TheGameOverPopup.HideBtns(delay);
	}
	
	public virtual void ShowGameOverWin()
	{
		Instantiate(EndScreen, Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// After a revive: the popup and titles go away until the next game over.
	/// </summary>
	public virtual void Reset()
	{
		GameOverPopupObj.SetActive(false);
		TimeUpTitle.SetActive(false);
		DeathTitle.SetActive(false);
	}
	
	#endregion Game Over
}
