/*
 * Weapon toggle button: on start it finds the Player-tagged character, each frame it shows the
 * melee or gun icon for the current attack type, and on tap it toggles the weapon.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSwitchBtn : TouchGUIObject {
	public GameObject IconPath;
	public Texture MeleeWeaponIcon;
	public Texture GunWeaponIcon;
	
	private CharacterClass MainPlayer;
		
		public WeaponSwitchBtn(){

		}
		// Use this for initialization
		public override void Start () {
			// If no player is found, MainPlayer stays null, and Update and Tapped then do nothing
			// beyond their base calls.
			GameObject MainPlayerTxt = GameObject.FindWithTag("Player");
			if(MainPlayerTxt != null)
				MainPlayer = (CharacterClass)MainPlayerTxt.GetComponent(typeof(CharacterClass));
			else
				Debug.LogWarning("WARNING: No Player Found!");
		}
	
		// Update is called once per frame
		public override void Update () {
			base.Update();
			if(MainPlayer != null){
				if(MainPlayer.CurAttackType == CharacterClass.AttackType.Melee){
					IconPath.guiTexture.texture = MeleeWeaponIcon;
				}else if(MainPlayer.CurAttackType == CharacterClass.AttackType.Shooting){
					IconPath.guiTexture.texture = GunWeaponIcon;
				}
			}
	}
	
	public override void Tapped(){
		base.Tapped(); //need this to access GUIStatus variable
		if(MainPlayer != null) MainPlayer.ToggleWeapon();
	}
}
