/*
 * Follows a target on screen like its base class and shows a health bar for it, with the bar's
 * width scaled by the target's health value. The display hides showDelay after the target was last
 * set, or once the target is dead. ChangeTarget looks up the health source by tag, and Update
 * reads it every frame.
 */
using UnityEngine;


[System.Serializable]
public class HUDEnemyHealth : HUDFollow {


	public GUITexture healthGUI;
	public GUITexture healthBar;
	public float showDelay = 2f;

	private float maxWidth;

	private float showTimeStart;


	private CharacterClass AIScript;
	private EnemySpawner SpawnerScript;
	private float testHealth;

	public override void Start()
	{
		base.Start();

		maxWidth = healthBar.pixelInset.width;
		// Update also adds showDelay, so the first display lasts until twice showDelay after
		// Start.
		showTimeStart = Time.time + showDelay;
	}
		
		
	public virtual void ChangeTarget(Transform newTarget)
	{
		// This is reset even for the same target, so each call shows the bar again for showDelay
		// seconds.
		showTimeStart = Time.time;

		if(target != newTarget)
		{
			target = newTarget;
			
			AIScript = null;
			SpawnerScript = null;
			// Tags other than these leave both scripts null, so health reads 0 and the target
			// never counts as dead.
			if(target.transform.tag == "Enemy")			AIScript = (CharacterClass)target.GetComponent(typeof(CharacterClass));
			else if(target.transform.tag == "Spawner")	SpawnerScript = (EnemySpawner)target.GetComponent(typeof(EnemySpawner));
		}
	}

	private float GetObjectsCurHealth()
	{
		float curHealth = 0;

		if(SpawnerScript != null)	curHealth = SpawnerScript.GetHpPercent();
		else if(AIScript != null)	curHealth = AIScript.GetHpPercent();

		return curHealth;
	}


	private bool CheckObjectIsDead()
	{
		bool isDead = false;

		if(SpawnerScript != null)	isDead = SpawnerScript.isDead;
		else if(AIScript != null)	isDead = AIScript.isDead;

		return isDead;
	}
	
	
	public override void Update()
	{
		base.Update();

		if(target != null)
		{
			float curHealth = GetObjectsCurHealth();


			//update hp bar
			float newWidth = maxWidth * curHealth;
			Rect temp = healthBar.pixelInset;
			temp.width = newWidth;
			healthBar.pixelInset = temp;



			//manage display

			if(Time.time < (showTimeStart + showDelay) && !CheckObjectIsDead())	healthGUI.gameObject.SetActive(true);
			else																healthGUI.gameObject.SetActive(false);
		}
		else
		{
			healthGUI.gameObject.SetActive(false);
		}
	}
	
}
