/*
 * A buff zone: on the player's first entry it broadcasts its zone id through
 * SceneMapManager.InBuff, and the handler maps that id through MonsterTriggerManager's buff table
 * to the buff to apply.
 */
using UnityEngine;

public class SceneBuffTrigger : MonoBehaviour
{
    private int mId;
    private int mBuffID;
    private bool mTriggered = false;
    
    public void init(int id,int buffId)
    {
        mId = id;
        mBuffID = buffId;
    }

    public int getId()
    {
        return mId;
    }

    public int getBuffId()
    {
        return mBuffID;
    }

    private void OnTriggerEnter(Collider other)
    {
        //check if the player first enter the terminal trigger
        if (SceneMapManager.IsPlayerInCollider(other) && !mTriggered)
        {
            SceneMapManager.InBuff(mId);
            // Set after the broadcast, so each zone fires once.
            mTriggered = true;
        }
    }
}
