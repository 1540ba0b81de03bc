/*
 * Static hub that loads battle scenes, sets each scene up after it loads, and turns scene events
 * into Messenger broadcasts. GotoBattle and InWaypoint load a SceneTableData asset for the chosen
 * floor and switch scene. InitScene then classifies the loaded scene and runs the matching setup,
 * which for battles initialises MonsterTriggerManager from that asset before the battle starts.
 * Listeners added in Init route monster deaths and buff-zone entries to MonsterTriggerManager and
 * the hero. m_floor and SceneTableData carry state from each transition call to the setup that
 * follows it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SceneMapManager
{
    private static SceneType m_sceneType;
    /// <summary>
    /// Set by GotoBattle and InWaypoint and read by MonsterTriggerManager.Init, so it must be
    /// loaded before a battle scene is initialised.
    /// </summary>
    public static SceneTableData SceneTableData;

    //新手，简单，普通，困难
    private static int m_floor;

    public static string MainCityScene = "5000000";

    /// <summary>
    /// Set by GotoMainCity and kept across the async scene switch for InitMainCity to read.
    /// </summary>
    private static bool IsBattleWin;

    public static SceneType CurSceneType
    {
        get { return m_sceneType; }
    }

    public static void Init()
    {
        // Init must run before battles so deaths and buff entries reach the handlers below.
        Messenger.AddListener<int>(MessageID.MSG_BATTLE_MONSTER_DEAD, onMonsterDead, true,8);
        Messenger.AddListener<int>(MessageID.MSG_BATTLE_BUFF_IN, onInBuff, true, 8);
    }

	public static void InitScene ()
    {
        if (SceneSwitcher.CurrentSceneName == SceneMapManager.MainCityScene)
        {
            m_sceneType = SceneType.MainCity;
        }
        else
        {
            LevelTable curFightLevel = Singleton<LevelManager>.Instance.GetCurFightLevel();
            // Level types 1, 2 and 3 map to scene types; any other value leaves m_sceneType as set
            // by the previous call.
            if (curFightLevel.type == 1)
            {//noraml
                m_sceneType = SceneType.Indun;
            }
            else if (curFightLevel.type == 2)
            {//hell
                m_sceneType = SceneType.EliteIndun;
            }
            else if (curFightLevel.type == 3)
            {//new guide
                m_sceneType = SceneType.NewGuide;
            }
        }

        switch (m_sceneType)
        {
            case SceneType.MainCity:
                InitMainCity();
                break;

            case SceneType.Indun:
                InitIndun();
                break;

            case SceneType.EliteIndun:
                InitEliteIndun();
                break;

            case SceneType.NewGuide:
                InitNewGuide();
                break;
        }
	}

    public static void InitMainCity()
    {
        CharacterFactory.ClearPool();

        //相机跟随定位玩家
        Singleton<MainAvatarManager>.Instance.ShowMainAvatar(true);

        //在切回主城的时候， hide所有伙伴，并把Position给重新设置一下
        if (Player.Instance.BattleSequenceHero != null)
        {
            for (int i = 0, len = Player.Instance.BattleSequenceHero.Count; i < len; ++i)
            {
                Player.Instance.BattleSequenceHero[i].Reset();
                Player.Instance.BattleSequenceHero[i].CatchedTrans.position = new Vector3(10000, 10000, 10000);
            }
        }

        //若MainScene不是首界面，则全部关闭，并回到FirstFirst
        if (WindowManager.GetCurrentWindow() != (int)WindowType.MainNormalWin)
        {
            WindowManager.CloseAllWindowReturnToFirst();
        }

        if (!Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish)
        {
            // The first main-city visit opens the main window and sets the flag, skipping the
            // progress checks below.
            WindowManager.OpenWindow((int)WindowType.MainNormalWin, null);
            Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish = true;
        } else {
			int maxLevel = Singleton<LevelManager> .Instance.GetMaxLevel ();
			int maxSection = Singleton<LevelManager> .Instance.GetMaxSectin ();
			// In section 1 the method returns early and leaves the main window closed at max level
			// 2 or 3, at level 5 when the checked item is held and a hard level exists, or
			// whenever the sign-in check lists ids.
			if (maxSection == 1) {
				if (maxLevel==2) {
					return;
				}else if (maxLevel==3) {
					return;
				}else if (maxLevel==5) {
					int i = ItemDataManager.Instance.GetItemFromID (1043610).ItemCount;
					int k = 0;
					if (Singleton<LevelManager>.Instance.GetSectionData () [0].hardLevels.Count > 0) {
						k = Singleton<LevelManager>.Instance.GetSectionData () [0].hardLevels [0];
					}
					if (i > 0 && k>0) {
						return;
					}
				}

				List<int> availIds = CommonMethodMgr.CheckSigninPageState();
				if(availIds.Count>0) return;
			}

			// Otherwise the main window reopens only after a win.
			if (IsBattleWin) {
				WindowManager.OpenWindow((int)WindowType.MainNormalWin, null);
			}
		}
    }

    public static void InitIndun()
    {
        //清空摇杆
        if (JoyStick.Instance != null)
        {
            JoyStick.Instance.OnDisable();
        }

        //隐藏场景角色
        Singleton<MainAvatarManager>.Instance.ShowMainAvatar(false);

        //初始化触发点及怪物信息，以及部分场景对象
        Singleton<MonsterTriggerManager>.Instance.Init();

        //初始化战斗信息，平台角色，战斗界面信息
        Singleton<BattleManager>.Instance.BattleStart(m_floor);

        // Floor 0 sets up the battle sequence; later floors stop auto-fight and, if IsAutoFight is
        // set, restart it after 0.5.
        if (Singleton<BattleManager>.Instance.GetFloor() == 0)
        {
            Player.Instance.BattleSequenceCharacter();
        }
        else
        {
            Player.Instance.CloseAutoFight();

            //设置自动战斗--------------------------------
            if (Player.Instance.IsAutoFight)
            {
                TimerManager.StartTimer(Player.Instance.StartAutoFight, 0.5f);
            }
            //-----------------------------------
        }            

        //初始化墙体及英雄控制器
        GameCoreController.Instance.InitWallAndHero();

        //加载设置战斗选项等
        WindowBase wb = WindowManager.OpenWindow((int)WindowType.GameBattleWin,
                                 new object[] { typeof(GameObject), true });
        wb.CatchedTransform.localPosition = Vector3.zero;
        wb.CatchedTransform.localScale = Vector3.one;

        Singleton<StoryManager>.Instance.BattleInit();

        Messenger.Broadcast(MessageID.MSG_BATTLE_SCENE_INITED);

        //首次进入场景判断进入关卡是否是第一次通关----------------------------------------

        if (Singleton<LevelManager>.Instance.MaxLevelIsFirst())
        {
            //检查第一次通关是否有礼包
            if (Singleton<SDKManager>.Instance.FirstShowGift())
            {
                // Time stays paused while the gift window is open; initGuide, passed as its
                // callback, sets timeScale back to 1 and starts the battle guide.
                Time.timeScale = 0;
                WindowManager.OpenWindow((int)WindowType.GiftBagWindow, new object[] { GiftBagControl.Instance.GetNextAvailableGiftType,false,new Callback(initGuide) });
            }
            else
            {
                initGuide();
            }
        }
        //------------------------------------------------------------------
    }

    public static void InitEliteIndun()
    {
        InitIndun();
    }

    public static void InitNewGuide()
    {
        // Character selection runs before InitIndun; the phantom, skill and attribute changes come
        // after it, on the hero the battle set up.
        Player.Instance.SetGoBattleCharacter(1, 1);
        InitIndun();

        //0级新手引导放出大招
        Player.Instance.CurHero.ChangePhantom(11, 8051099);
        Player.Instance.CurHero.ChangePhantomSkill(6301001);
        RolepropertyTable rt = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, 1010000);
        Player.Instance.CurHero.SetCharacterAttr(rt);

        // No guide starts here when a gift is shown.
        if (Singleton<SDKManager>.Instance.FirstShowGift())
        {
        }
        else
        {
            initGuide();
        }
    }

    private static void initGuide()
    {
        Time.timeScale = 1;
        Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.BATTLE_OP);
    }

    public static void GotoMainCity(bool isWin = false)
    {
        IsBattleWin = isWin;
        Messenger.Broadcast(MessageID.MSG_COMMON_GOTO_MAINCITY);

        // IsBattleWin keeps its value for InitMainCity once the async switch completes.
        SceneSwitcher.SwitchToSceneAsync(SceneMapManager.MainCityScene);
    }
    
    public static void GotoBattle(LevelTable lt, int floor)
    {
        //bacth id 0-index
        m_floor = floor;

        // m_floor is a 0-based index into monsterNum, which names the spawn asset; e.g. monsterNum
        // {101, 102} with floor 1 loads "SpawnAsset/102" and switches to that asset's SceneName.
        SceneTableData = Resources.Load<SceneTableData>(string.Format("SpawnAsset/{0}", lt.monsterNum[floor]));

        SceneSwitcher.SwitchToSceneAsync(SceneTableData.SceneName);
    }

    public static SceneType GetSceneType()
    {
        return m_sceneType;
    }

    public static bool IsPlayerInCollider(Collider collider)
    {
        //not enough. maybe it only sense the collider on the root position
        if (Player.Instance.CurHero.BaseGo.gameObject == collider.gameObject)
        {
            return true;
        }
        return false;
    }

    private static void onMonsterDead(int id)
    {
        Singleton<MonsterTriggerManager>.Instance.onMonsterDead(id);        
    }

    //进入场景buff区域，给当前英雄加上该buff
    private static void onInBuff(int id)
    {
        // The broadcast carries the zone id, mapped to a buff table id through that zone's
        // SceneBuffTrigger; a null or non-BuffTable result is ignored, and duration is scaled by
        // 0.001, so 5000 becomes 5.
        BuffTable bt = TableManager.GetTableData((int)TableID.BuffTableID, Singleton<MonsterTriggerManager>.Instance.GetBuffs(id).getBuffId()) as BuffTable;
        if (bt != null)
        {
            Player.Instance.CurHero.AddBuffer(bt.buffID, bt.duration * 0.001f);
        }
    }

    //=========================LEVEL MANAGER INVOKE
    public static void ShowBuff(int id)
    {
        Messenger.Broadcast<int>(MessageID.MSG_BATTLE_BUFF_SHOW, id);
    }
    public static void ShowWaypoint(Transform tf)
    {
        Messenger.Broadcast<Transform>(MessageID.MSG_BATTLE_WAYPOINT_SHOW, tf);
    }
    public static void AllMonsterDead()
    {
        Messenger.Broadcast(MessageID.MSG_BATTLE_MONSTER_ALL_DEAD);
    }
    //trigger invoke
    public static void SpawnMonster(int id)
    {
        Messenger.Broadcast<int>(MessageID.MSG_BATTLE_SPAWN_MONSTER, id);
    }
    public static void DoorAppear(int id)
    {
        Messenger.Broadcast<int>(MessageID.MSG_BATTLE_DOOR_APPEAR, id);
    }
    public static void DoorDisAppear(int id)
    {
        Messenger.Broadcast<int>(MessageID.MSG_BATTLE_DOOR_DISAPPEAR, id);
    }
    //buff trigger invoke
    public static void InBuff(int id)
    {
        Messenger.Broadcast<int>(MessageID.MSG_BATTLE_BUFF_IN, id);
    }
    //waypoint
    public static void InWaypoint()
    {
        Messenger.Broadcast(MessageID.MSG_BATTLE_WAYPOINT_IN);

        // Moves to the next entry of the current level's monsterNum and loads it the same way as
        // GotoBattle; a next entry must exist.
        m_floor++;
        LevelTable curFightLevel = Singleton<LevelManager>.Instance.GetCurFightLevel();
        SceneTableData = Resources.Load<SceneTableData>(string.Format("SpawnAsset/{0}", curFightLevel.monsterNum[m_floor]));
        SceneSwitcher.SwitchToSceneAsync(SceneTableData.SceneName);
    }

    //该关卡一共具有多少波怪
    public static int GetCurLevelFloor()
    {
        LevelTable lvTable = Singleton<LevelManager>.Instance.GetCurFightLevel();
        int totality = 0;
        if (lvTable == null || lvTable.monsterNum == null)
        {
            return totality;
        }
        // Only positive entries count as floors; e.g. {101, 102, 0} gives 2.
        for (int i = 0; i < lvTable.monsterNum.Length; ++i)
        {
            if (lvTable.monsterNum[i] > 0)
                totality++;
        }

        return totality;
    }
}
