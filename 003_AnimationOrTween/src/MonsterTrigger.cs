/*
 * Runs one combat zone. On the player's first entry into its collider it marks itself triggered,
 * tells MonsterTriggerManager, shows its appear-doors, and either plays a trigger story whose
 * callback spawns monsters or spawns at once. Spawn ids come from a flat list built from
 * '+'-separated wave strings and consumed through the shared cursor mCurIndex. Each spawn
 * coroutine takes the next id, waits that spawn's delay and spawns it, sending bosses through a
 * boss story first. monsterDead counts kills down and then starts the next wave, tops up, or
 * declares victory, which hides the disappear-doors and disables the component.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterTrigger : MonoBehaviour
{
    //monster spawn prefab name prefix
    //怪物创建处Prefab名称的前缀
    private const string mMonsterSpawnerPrefix = "MonsterSpawn_";


    private int mTriggerID;

    private List<int> mDoorsAppearOnTrigger = new List<int>();
    private List<int> mDoorsDisappearOnVictor = new List<int>();
    /// <summary>
    /// Cursor into mMonsterList shared by all spawn coroutines; isAllTrigged compares it with the
    /// list length.
    /// </summary>
    private int mCurIndex = 0;
    //monster wave list
    private List<List<int>> mMonsterWaveList = new List<List<int>>();
    //whole waves plus together
    private List<int> mMonsterList = new List<int>();

    private int mCurWaveIndex = 0;

    private bool mTriggered = false;

    /// <summary>
    /// Monsters spawned or scheduled by this trigger and not yet reported dead; the victory checks
    /// test this count.
    /// </summary>
    private int mCurrentNum = 0;

    public enum TriggerType
    {
        OnceTriggerAll,
        WaveByWave,
        KeepAmount
    };

    /// <summary>
    /// Read by spawnMonster and monsterDead to pick the spawning mode; its initializer sets
    /// WaveByWave.
    /// </summary>
    private MonsterTrigger.TriggerType Type = MonsterTrigger.TriggerType.WaveByWave;

    /// <summary>
    /// Target number alive at once in KeepAmount mode; triggerKeepAmount lowers it when the list is
    /// shorter, e.g. 2 monsters turn 4 into 2.
    /// </summary>
    public int KeepAmount = 4;

    private bool mIsVictor = false;

    private int mStoryId;

    private Vector3 centerPosition;

    private bool hasBoss = false;

    private void OnTriggerEnter(Collider other)
    {
        //check if the player first enter the terminal trigger
        if (SceneMapManager.IsPlayerInCollider(other) && !mTriggered)
        {
            onTrigger();
        }
    }

    private void onTrigger()
    {
        mTriggered = true;

        Singleton<MonsterTriggerManager>.Instance.onTriggerStart();

        dealDoorsTrigger();

        //剧情通知
        if (!Singleton<StoryManager>.Instance.PlayTriggerStory(mStoryId,storyCallback))
        {
            spawnMonster();
        }
    }

    private void storyCallback(object arg)
    {
        spawnMonster();
    }

    private void spawnMonster()
    {
        switch (Type)
        {
            case MonsterTrigger.TriggerType.OnceTriggerAll:
                onceTriggerAll();
                break;
            case MonsterTrigger.TriggerType.WaveByWave:
                triggerWave();
                break;
            case MonsterTrigger.TriggerType.KeepAmount:
                triggerKeepAmount();
                break;
            default:
                break;
        }
    }

    private void onceTriggerAll()
    {
        mCurrentNum = mMonsterList.Count;
        spawnWithDelay(mMonsterList.Count);
    }

    private void triggerWave()
    {
        if (mCurWaveIndex < mMonsterWaveList.Count)
        {
            int len = mMonsterWaveList[mCurWaveIndex].Count;
            // The count is set to the whole wave before its coroutines start, so kills count down
            // against the full wave.
            mCurrentNum = len;
            spawnWithDelay(len);
            mCurWaveIndex++;
        }
    }

    private void triggerKeepAmount()
    {
        if (mMonsterList.Count < KeepAmount)
        {
            KeepAmount = mMonsterList.Count;
        }

        mCurrentNum = KeepAmount;
        spawnWithDelay(mCurrentNum);
    }

    private void spawnWithDelay(int len)
    {
        if (mMonsterList != null)
        {
            if (mCurIndex < mMonsterList.Count)
            {
                for (int i = 0; i < len; i++)
                {
                    // A coroutine runs synchronously up to its first yield, so this loop claims
                    // len consecutive ids from the cursor before any delay elapses.
                    StartCoroutine("startSpawnMonster");
                }
            }
        }
    }

    private IEnumerator startSpawnMonster()
    {
        //create monster from list
        int id = mMonsterList[mCurIndex];
        EditorMonsterAttr ema = Singleton<MonsterTriggerManager>.Instance.GetMonsterById(id);
        // The cursor moves before the yield, so coroutines running side by side never read the
        // same index.
        mCurIndex++;
        yield return new WaitForSeconds(ema.DelayTime);

        EnemysTable etable = (EnemysTable)TableManager.GetTableData((int)TableID.EnemysTableID, ema.MonsterId);

        // Enemy type 2 is treated as a boss: the boss story receives the spawn id, and if it
        // plays, bossAnimCallback spawns that id afterwards.
        if (etable.Type == 2)
        {
            if (!Singleton<StoryManager>.Instance.PlayBossStory(bossAnimCallback,id))
            {
                SceneMapManager.SpawnMonster(id);
            }
        }
        else
        {
            SceneMapManager.SpawnMonster(id);
        }

    }

    private void bossAnimCallback(object arg)
    {
        int id = (int)arg;
        SceneMapManager.SpawnMonster(id);
    }

    private void dealDoorsTrigger()
    {
        foreach (int id in mDoorsAppearOnTrigger)
        {
            SceneMapManager.DoorAppear(id);
        }
    }

    private void dealDoorsVictor()
    {
        // The manager is notified before this trigger is flagged victorious.
        Singleton<MonsterTriggerManager>.Instance.SendNexeTriggerPos();

        mIsVictor = true;

        foreach (int id in mDoorsDisappearOnVictor)
        {
            SceneMapManager.DoorDisAppear(id);
        }

        this.enabled = false;
    }

    private void BordcastKillMonster(int id)
    {
    }

    /// <summary>
    /// Returns true when the kill matched the level's star condition (starType1 of 2 and starNum1
    /// equal to the monster's table id) and was broadcast here; the manager uses this to avoid a
    /// second broadcast.
    /// </summary>
    public bool monsterDead(int id)
    {
        bool isBroadCritter = false;
        //only check object from trigger
        if (mTriggered)
        {
            // Reached only after the trigger fired; kills reported earlier change nothing.
            mCurrentNum--;
            LevelTable levelTable = Singleton<LevelManager>.Instance.GetCurFightLevel();
            EditorMonsterAttr tmpM = Singleton<MonsterTriggerManager>.Instance.GetMonsterById(id);

            if (levelTable.starType1 == 2 && levelTable.starNum1 == tmpM.MonsterId)
            {
                isBroadCritter = true;
                Messenger.Broadcast<int>(MessageID.MSG_BATTLE_KILL_MONSTER, tmpM.MonsterId);
            }

            //check if the next batch should be showed
            switch (Type)
            {
                case MonsterTrigger.TriggerType.OnceTriggerAll:
                    if (mCurrentNum <= 0 && isAllTrigged()) { dealDoorsVictor(); }
                    break;
                case MonsterTrigger.TriggerType.WaveByWave:
                    if (mCurrentNum <= 0)
                    {
                        if (isAllTrigged()) { dealDoorsVictor(); }
                        else { triggerWave(); }
                    }
                    break;
                case MonsterTrigger.TriggerType.KeepAmount:
                    // Example: 6 monsters with KeepAmount 4 spawn 4; the next two kills drop the
                    // count to 3 and each spawns one more, back to 4; once all 6 ids are used,
                    // kills count down 3, 2, 1, 0, and 0 brings victory.
                    if (mCurrentNum < KeepAmount)
                    {
                        if (isAllTrigged())
                        {
                            if (mCurrentNum <= 0) { dealDoorsVictor(); }
                        }
                        else
                        {
                            mCurrentNum++;
                            spawnWithDelay(1);
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        return isBroadCritter;
    }

    public bool isAllTrigged()
    {
        return mCurIndex >= mMonsterList.Count;
    }

    public bool isVictor()
    {
        return mIsVictor;
    }

    public bool isTriggered()
    {
        return mTriggered;
    }

    public Vector3 GetCenterPosition()
    {
        return centerPosition;
    }

    /// <summary>
    /// Each id is looked up in MonsterTriggerManager and in the enemies table, so the manager's
    /// monster table must be filled first, and an unknown id throws. Empty wave strings are
    /// skipped.
    /// </summary>
    public void initWaveList(List<string> waves)
    {
        foreach (string w in waves)
        {
            if (!String.IsNullOrEmpty(w))
            {
                mMonsterWaveList.Add(SceneTool.splitStringToIntList(w, '+'));
            }
        }

        foreach (List<int> wave in mMonsterWaveList)
        {
            foreach (int monsterId in wave)
            {
                mMonsterList.Add(monsterId);

                //make sure there has boss or not
                EditorMonsterAttr empty = Singleton<MonsterTriggerManager>.Instance.GetMonsterById(monsterId);

                EnemysTable etable = (EnemysTable)TableManager.GetTableData((int)TableID.EnemysTableID, empty.MonsterId);

                // hasBoss becomes true if any listed monster has enemy type 2.
                if (etable.Type == 2)
                {
                    hasBoss = true;
                }

            }
        }
    }

    public void initAppearDoor(string door)
    {
        if (!String.IsNullOrEmpty(door))
        {
            // A null or empty string keeps the default empty list.
            mDoorsAppearOnTrigger = SceneTool.splitStringToIntList(door, '+');
        }
    }

    public void initDisappearDoor(string door)
    {
        if (!String.IsNullOrEmpty(door))
        {
            mDoorsDisappearOnVictor = SceneTool.splitStringToIntList(door, '+');
        }
    }

    public void initTriggerId(int id)
    {
        mTriggerID = id;
    }

    public void initStoryId(int id)
    {
        mStoryId = id;
    }

    public void initCenterPosition(Vector3 center)
    {
        centerPosition = center;
    }

}
