/*
 * Builds the combat layout of the current battle scene from SceneMapManager.SceneTableData. It
 * fills lookup tables for monster spawns, walls and buffs, and creates one MonsterTrigger and one
 * SceneBuffTrigger object per entry, all under a new root. onTriggerStart advances two indices
 * together, so the n-th trigger the player starts is treated as m_triggers[n-1]. Kills arrive
 * through onMonsterDead, which hands them to the current trigger. Once the last trigger reports
 * victory, the level either shows the waypoint to the next floor or ends through the end story, a
 * return to the main city for level type 3, or the all-dead broadcast. Some steps also send
 * tutorial messages for particular levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterTriggerManager : Singleton<MonsterTriggerManager>
{
    private LevelTable m_levelTable;
    private SceneTableData m_sTableData;

    //关卡名，用于加载对应关卡场景表
    private string m_sceneName;
    //场景对象根节点
    private GameObject m_sceneRoot;

    //怪物生成数据表，key为怪物生成Prefab的ID
    private Dictionary<int, EditorMonsterAttr> m_monsterSpawns = new Dictionary<int, EditorMonsterAttr>();
    //场景墙列表，key为墙的索引
    private Dictionary<int, EditorWallAttr> m_walls = new Dictionary<int, EditorWallAttr>();
    //场景触发器列表
    private List<MonsterTrigger> m_triggers = new List<MonsterTrigger>();
    //场景buff列表，key为buff索引
    private Dictionary<int, SceneBuffTrigger> m_buffs = new Dictionary<int, SceneBuffTrigger>();
    //玩家出生点
    private Vector3 m_playerSpawn;
    //场景路牌对象
    private SceneWaypoint m_waypoint;
    

    /// <summary>
    /// Index of the trigger to point the player at next; getNextTriggerPos and SendNexeTriggerPos
    /// read it.
    /// </summary>
    private int mNextTriggerIndex = 0; //推动后一个触发点出现 
    /// <summary>
    /// Stays -1 until the first trigger starts; onMonsterDead ignores kills while it is -1.
    /// </summary>
    private int mNowTriggerIndex = -1;

    /// <summary>
    /// SceneMapManager.SceneTableData must be loaded first. Monsters are filled before triggers
    /// because MonsterTrigger.initWaveList looks them up here. Dictionary.Add throws on a duplicate
    /// ID, so IDs in each list must be unique; the Clear calls let the same instance serve the next
    /// scene.
    /// </summary>
    public void Init()
    {
        m_levelTable = Singleton<LevelManager>.Instance.GetCurFightLevel();
        m_sTableData = SceneMapManager.SceneTableData;
        mNowTriggerIndex = -1;
        mNextTriggerIndex = 0;

        m_sceneName = m_sTableData.SceneName;
        // A fresh root is created on each call, and the trigger, buff and waypoint objects are
        // parented to it.
        m_sceneRoot = new GameObject("SceneTrigger");

        m_playerSpawn = m_sTableData.PlayerSpawn;

        m_waypoint = null;

        m_monsterSpawns.Clear();
        foreach (EditorMonsterAttr mattr in m_sTableData.Monsters)
        {
            m_monsterSpawns.Add(mattr.ID, mattr);
        }

        m_walls.Clear();
        foreach (EditorWallAttr wattr in m_sTableData.Walls)
        {
            m_walls.Add(wattr.ID, wattr);
        }

        m_triggers.Clear();
        foreach (EditorTriggerAttr tattr in m_sTableData.Triggers)
        {
            m_triggers.Add(InitTriger(tattr));
        }

        m_buffs.Clear();
        foreach (EditorBuffAttr battr in m_sTableData.Buffs)
        {
            m_buffs.Add(battr.ID, InitBuff(battr));

            SceneMapManager.ShowBuff(battr.ID);
        }

        // Sent after the trigger list is built, when getNextTriggerPos can already return the
        // first trigger's center.
        Messenger.Broadcast(MessageID.MSG_BATTLE_NEXT_TRIGGER_CENTER);
    }

    private MonsterTrigger InitTriger(EditorTriggerAttr ta)
    {
        GameObject go = new GameObject("Trigger_" + ta.ID);
        go.transform.parent = m_sceneRoot.transform;
        go.transform.localPosition = ta.Position;
        go.transform.localRotation = ta.Rotation;
        go.transform.localScale = ta.Scale;

        // A default unit BoxCollider scaled by the table's Scale, so Scale sets the zone size;
        // isTrigger makes Unity call MonsterTrigger.OnTriggerEnter.
        BoxCollider bc = go.AddComponent<BoxCollider>();
        bc.isTrigger = true;

        MonsterTrigger mt = go.AddComponent<MonsterTrigger>();
        mt.initWaveList(ta.WaveList);
        mt.initAppearDoor(ta.AppearDoor);
        mt.initDisappearDoor(ta.DisappearDoor);
        mt.initTriggerId(ta.ID);
        mt.initStoryId(ta.StoryID);
        mt.initCenterPosition(ta.CenterPosition); //关卡文件选取centerPos

        return mt;
    }


    private SceneWaypoint InitWaypoint(WaypointAttr pa)
    {
        GameObject go = new GameObject("Waypoint");
        go.transform.parent = m_sceneRoot.transform;
        go.transform.localPosition = pa.Position; 
        go.transform.localRotation = pa.Rotation;
        go.transform.localScale = pa.Scale;

        BoxCollider bc = go.AddComponent<BoxCollider>();
        bc.isTrigger = true;

        SceneWaypoint sw = go.AddComponent<SceneWaypoint>();

        return sw;
    }

    private SceneBuffTrigger InitBuff(EditorBuffAttr ba)
    {
        GameObject go = new GameObject("Buff_" + ba.ID);
        go.transform.parent = m_sceneRoot.transform;
        go.transform.localPosition = ba.Position;
        go.transform.localRotation = ba.Rotation;
        go.transform.localScale = ba.Scale;

        BoxCollider bc = go.AddComponent<BoxCollider>();
        bc.isTrigger = true;

        SceneBuffTrigger buff = go.AddComponent<SceneBuffTrigger>();
        buff.init(ba.ID, ba.BuffId);

        return buff;
    }

    public Vector3 GetPlayerSpawn()
    {
        return m_playerSpawn;
    }

    public string GetSceneName()
    {
        return m_sceneName;
    }

    public EditorMonsterAttr GetMonsterById(int id)
    {
        //临时方案： 临时解决场景JSON贴地问题

        if (m_sTableData.SceneName != "5000005")
        {
            // Outside the scene named in the check, the stored entry's Position.y is overwritten
            // with 0.5 on every lookup, so all later readers of that entry see the change. An
            // unknown id throws KeyNotFoundException.
            m_monsterSpawns[id].Position.y = 0.5f;
        }

        return m_monsterSpawns[id];
    }

    public EditorWallAttr GetWallById(int id)
    {
        return m_walls[id];
    }

    public SceneBuffTrigger GetBuffs(int id)
    {
        return m_buffs[id];
    }


    public bool HasWaypoint()
    {
        if(m_waypoint == null)
        {
            return false;
        }

        return true;
    }

    public SceneWaypoint GetWayPoint()
    {
        return m_waypoint;
    }

    public Vector3 getNextTriggerPos()
    {
        int index = mNextTriggerIndex;
        // Past the last trigger, the waypoint position is used if it is shown, else the last
        // trigger's center; e.g. with 3 triggers, index 3 and no waypoint, m_triggers[2] is
        // returned.
        if (index >= m_triggers.Count)
        {
            if (m_sTableData.Waypoint.IsShow)
            {
                return m_sTableData.Waypoint.Position;
            }
            else
            { 
                index = m_triggers.Count - 1;
            }
        }

        return m_triggers[index].GetCenterPosition();
    }

    public void SendNexeTriggerPos()
    {
        // Nothing is broadcast after a floor's final trigger when that floor has no waypoint.
        if (mNextTriggerIndex < m_triggers.Count)
        {
            Messenger.Broadcast(MessageID.MSG_BATTLE_NEXT_TRIGGER_CENTER);
        }
        else if (m_sTableData.Waypoint.IsShow)
        {
            Messenger.Broadcast(MessageID.MSG_BATTLE_NEXT_TRIGGER_CENTER);
        }
    }
   

    public void onTriggerStart()
    {
        BattleManager.Instance.Window.GoSprite.gameObject.SetActive(false);
        // Both indices advance by one no matter which trigger object was entered.
        mNowTriggerIndex++;
        mNextTriggerIndex++;
        if (m_levelTable.index == 1 && m_levelTable.section == 1 &&mNowTriggerIndex == 0)
        {
            // On the first trigger of section 1, index 1, delayNewGuide fires after 2.
            TimerManager.StartTimer(delayNewGuide, 2);
        }

        if (m_levelTable.section == 1 && m_levelTable.index == 2 && mNowTriggerIndex == 0)
        {
            Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.BATTLE_AUTO);
        }
    }


    //监听技能装备事件
    private void showNewGuide()
    {
        // 第一常规技能装备ID为6111010
        if (Player.Instance.CurHero.HeroSkillMgr.m_skillMap[6111010].IsReady)
        {
            Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, (int)GuideEnum.BATTLE_OP);
        }
        else
        {
            // When the skill is not ready yet, showNewGuideRepeat polls every 0.5 and stops its
            // own timer once it is.
            TimerManager.StartTimer(showNewGuideRepeat, 0.5f, true);
        }
    }

    //应对技能Ready的延迟性
    private void showNewGuideRepeat()
    {
        if (Player.Instance.CurHero.HeroSkillMgr.m_skillMap[6111010].IsReady)
        {
            TimerManager.StopTimer(showNewGuideRepeat);
            Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, (int)GuideEnum.BATTLE_OP);
        }
    }

    private void delayNewGuide()
    {
        Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, (int)GuideEnum.BATTLE_OP);
    }

    public void onMonsterDead(int id)
    {
        //当下一波触发点出现后，改变战斗结束条件
        if (mNowTriggerIndex != -1)
        {
            // The kill is credited to the most recently started trigger, whichever trigger spawned
            // the monster.
            MonsterTrigger mt = m_triggers[mNowTriggerIndex];
            bool isBroadLastCritterDie = mt.monsterDead(id);
            //判断功能判断当前触发点是否完成，如果完成则消除当前地图对象释放资源，如果仍旧最后一个点的话，则播放结尾对话并切换场景
            if (isAllVictor())
            {
                //此处判断需要广播死亡
                if (!isBroadLastCritterDie && !m_sTableData.Waypoint.IsShow)
                {
                    EditorMonsterAttr empty = Singleton<MonsterTriggerManager>.Instance.GetMonsterById(id);
                    Messenger.Broadcast<int>(MessageID.MSG_BATTLE_KILL_MONSTER, empty.MonsterId);                    
                }

                onAllVictor();
            }
        }
    }

    private void onAllVictor()
    {
        // If PlayEndStory returns false, the same ending as endStoryCallBack runs directly,
        // delayed by 1.5 for level type 3.
        if (m_sTableData.Waypoint.IsShow)
        {
            m_waypoint = InitWaypoint(m_sTableData.Waypoint);
            SceneMapManager.ShowWaypoint(m_waypoint.transform);
        }
        else
        {
            if (!Singleton<StoryManager>.Instance.PlayEndStory(endStoryCallBack))
            {
                if (m_levelTable.type == 3)
                {
                    TimerManager.StartTimer(endStoryLevelZero, 1.5f);
                }
                else
                {
                    //这里要求通知关卡结束, 由gameCoreController点成功。
                    SceneMapManager.AllMonsterDead();
                }
            }
        }
    }

    private void endStoryCallBack(object arg)
    {
        if (m_levelTable.type == 3)
        {
            endStoryLevelZero();
        }
        else
        {
            SceneMapManager.AllMonsterDead();
        }
    }

    private void endStoryLevelZero()
    {
        // Clears the battle companions, resets the hero, turns off its navigation components,
        // moves it to a far-off position and applies a role property row before switching to the
        // main city.
        BattleManager.Instance.EndNewGuide();
        Player.Instance.ClearBattleSequenceCharacter();
        Player.Instance.CurHero.Reset();
        Player.Instance.CurHero.CharacterNavMeshAgent.enabled = false;
        Player.Instance.CurHero.CharacterNavMeshObstacle.enabled = false;
        Player.Instance.CurHero.CatchedTrans.position = new Vector3(10000, 10000, 10000);
        RolepropertyTable rt = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, 1010001);
        Player.Instance.CurHero.SetCharacterAttr(rt);

        SceneMapManager.GotoMainCity();    
    }

    public bool isAllVictor()
    {
        // True only when the current trigger is the last in the list and has reached victory.
        if (mNowTriggerIndex == m_triggers.Count - 1)
        {
            return isCurrentVictor();
        }
        else
        {
            return false;
        }
    }

    public bool isCurrentVictor()
    {
        return m_triggers[mNowTriggerIndex].isVictor();
    }

}
