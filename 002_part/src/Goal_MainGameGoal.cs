/*
 * On initiation, passes BossObject to the object tagged BossTrigger, if one exists, through its
 * SetupTrigger message.
 */
using UnityEngine;

[System.Serializable]
public class Goal_MainGameGoal : Goal
{
    public GameObject BossObject;

    public override void Initiate()
    {
        base.Initiate();
        GameObject theTrigger = GameObject.FindWithTag("BossTrigger");
        if (theTrigger != null)
            theTrigger.SendMessage("SetupTrigger", BossObject);
    }
}
