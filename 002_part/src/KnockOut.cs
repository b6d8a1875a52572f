using UnityEngine;

public class KnockOut : MonoBehaviour
{
    public GameObject knockoutEffect;
    public AnimationClip KnockOutWalk;
    public AnimationClip KnockOutLeft;
    public AnimationClip KnockOutRight;
    public int KnockOutTime;
    CharacterClass Character;
    public KnockOut()
    {
        KnockOutTime = 5;
    }

	/// <summary>
	/// Must be parented under the character, because the CharacterClass is read from the parent.
	/// KnockOutBall puts it there.
	/// </summary>
	new void Start ()
    {
        //grab the MC
        Character = (CharacterClass)transform.parent.GetComponent(typeof(CharacterClass));
        //grab the effect!
        GameObject TempObj = (GameObject)Instantiate(knockoutEffect,Vector3.zero,Quaternion.identity);
        //parent it and set the vars
        TempObj.transform.parent = transform;
        // Places the effect 7 units above this object at double scale.
        TempObj.transform.localPosition = new Vector3(0,7,0);
        TempObj.transform.localScale = new Vector3(2,2,2);
		//set the animation stuff
		Character.SetWalkAni(KnockOutWalk);
		Character.SetStrafeAni(KnockOutLeft, KnockOutRight);
        //blow this sucker up after a certain amount of time
        GameObject.Destroy(gameObject,KnockOutTime);
	}

	new void Update ()
    {
        // Applied again every frame, so nothing else can clear the stun or attacking while this
        // object exists.
        if (Character)
        {
            //stop the player for a bit!
            Character.SetForcePlayerSlowDown(true, 0.1f);
            //stun hime!
            Character.SetKnockedOut(true);
            //halt attacking
            Character.isAttacking = false;
        }
	}

    /// <summary>
    /// Undoes everything that Start and Update applied to the character.
    /// </summary>
    new void OnDestroy()
    {
        //god speed
        Character.SetForcePlayerSlowDown(false,0.1f);
        //wake up!
        Character.SetKnockedOut(false);
        
        //move ani back
        Character.RevertWalkAni();
        Character.RevertStrafeAni();
    }
}
