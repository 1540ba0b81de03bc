/*
 * Runs one battle or city scene and exposes itself through a static Instance. Awake replaces any
 * earlier controller, builds the main UI root once, plays background music and then starts
 * preparing effect and character pools for the kind of scene. Start subscribes to battle messages
 * that spawn monsters, toggle walls, show portals and end fights on a kill. OnDestroy
 * unsubscribes, then releases walls, enemy tips, enemies and pools. InitWallAndHero places the
 * walls and the hero, and the enemy list feeds targeting, pausing and boss checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class GameCoreController : MonoBehaviour
{ 
	public System.Collections.Generic.Dictionary<int, float> HerosHurtValue = new System.Collections.Generic.Dictionary<int, float>();	//英雄受伤害值
	private Enemy m_TargetEnemy;											//查找最近怪物的目标
	public int BackGroundMusicID = -1;									//背景音乐ID
	public List<EnemyTip> m_enemyTips = new List<EnemyTip>();  			// 走马灯记录 
	
	private List<Enemy> m_enemyList = new List<Enemy>();					//正常类型敌人列表 
	public Enemy BossEnemy;
	
	private List<bool> m_enemyListObscaleState = new List<bool>();			//储存怪物是否隐身或透明
	
	private Dictionary<int, GameObject> m_wallInfoDict = new Dictionary<int, GameObject>();
	public float BornPosY;

	/// <summary>
	/// One EffectAttr is reused for every monster birth effect. EnterViewMonster overwrites all of
	/// its fields before each Spawn.
	/// </summary>
	private EffectAttr m_bornEffectAttr;
	
	/// <summary>
	/// This field is static, so the UI root is instantiated by the first controller only and kept
	/// for later ones.
	/// </summary>
	private static GameObject m_mainUIRoot;

	public Enemy TargetEnemy{
		get{ return m_TargetEnemy; }
		set{ m_TargetEnemy = value; }
	}
	
	
	private static GameCoreController m_self;	
	private static bool m_isFirst = true;
	
	public static GameCoreController Instance{
		get{ return m_self; }
	}
	
	public List<Enemy> EnemyList{
		get { return m_enemyList; }
	}
	
	public List<bool> EnemyListObscaleState{
		get{ return m_enemyListObscaleState; }
		set { m_enemyListObscaleState = value; }
	}
	
	
	private SceneTableData m_sceneData;
	public SceneTableData SceneData{
		get {return m_sceneData;}
	}
	
	
    void Awake()
    {	
		if( m_mainUIRoot == null )
		{
			m_mainUIRoot = Instantiate(ResourceMgr.LoadAsset(20004, typeof(GameObject), false)) as GameObject;
		}
		// DestroyImmediate runs the old controller's OnDestroy at once, so its listeners and pools
		// are released before this controller takes over.
		if(m_self != null)
		{
			DestroyImmediate(m_self.gameObject);
			m_self = null;
		}
		m_self = this;
		m_bornEffectAttr = new EffectAttr();
        if (SceneSwitcher.CurrentSceneName == SceneMapManager.MainCityScene)
        {
            StartCoroutine(AsyncCreateCharacterAsset());
        }
        else//如果怪物资源未加载，就加载资源
		{
            StartCoroutine(AsyncCreateMonsterAsset());
		}

		
		//加载背景音乐
		if( BackGroundMusicID != -1 ){
			AudioManager.PlayMusic( (AudioEnum)BackGroundMusicID, true );
		}
    }

    IEnumerator AsyncCreateCharacterAsset()
    {
        // The yield defers the pool work until after Awake has returned.
        yield return new WaitForSeconds(0f);
        // In the city, effect pools are emptied and character pools are built with null scene
        // data.
        Singleton<EffectPoolMgr>.Instance.ClearPoolEffect();
        Singleton<CharacterPoolMgr>.Instance.CreatePools(null);
    }

    /// <summary>
    /// 异步创建怪物资源
    /// </summary>
    /// <returns></returns>
    IEnumerator AsyncCreateMonsterAsset()
    {
        yield return new WaitForSeconds(0f);
        Singleton<EffectPoolMgr>.Instance.CreatePoolByBattleCharacter();
        Singleton<CharacterPoolMgr>.Instance.CreatePools(SceneMapManager.SceneTableData);
    }
	
	void Start () {
		Init ();
		
		m_TargetEnemy = null;
	}
	
	///  Code Section, Inite
	///  ***************************************************************     Init   *************************************************************************
    #region initwork
	/// <summary>
	/// Init this instance.
	/// </summary>
	private void Init()
	{
		MonitorAgreement();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
    void OnDestroy()
    {
		m_sceneData = null;
		
		// Listeners are removed first so no message handler runs during teardown. Enemies are
		// recycled into the character pools before those pools are cleared.
		RemoveAgreement();
		RemoveAllCharacters();
		Singleton<CharacterPoolMgr>.Instance.Clear();
		
		foreach ( KeyValuePair<int, GameObject> data in m_wallInfoDict) {
			DestroyImmediate(data.Value);
		}
		m_wallInfoDict.Clear();
		
		// Tips that have already been destroyed compare equal to null in Unity and are skipped.
		for (int i = 0; i < m_enemyTips.Count; i++) {
			if (m_enemyTips[i] != null) {
				DestroyImmediate(m_enemyTips[i].gameObject);
			}
		}
		m_enemyTips.Clear ();
		
		
		m_TargetEnemy = null;
		
		Singleton<EffectPoolMgr>.Instance.ClearPoolEffect();
	}   
	#endregion
	
	
	///  Code Section, Agreement
	///  ***************************************************     xieyi biaozhu    *************************************************************************
	#region Agreement
	// event agreement monitor
	void MonitorAgreement()
	{
		Messenger.AddListener<int>(MessageID.MSG_BATTLE_SPAWN_MONSTER, EnterViewMonster, true, 8u);
		Messenger.AddListener<int>(MessageID.MSG_BATTLE_DOOR_APPEAR, OnShowWall, true, 8u);
		Messenger.AddListener<int>(MessageID.MSG_BATTLE_DOOR_DISAPPEAR, OnHideWall, true, 8u);
		
		Messenger.AddListener<Transform>(MessageID.MSG_BATTLE_WAYPOINT_SHOW, OnShowPortal, true, 8u);
		Messenger.AddListener<int>(MessageID.MSG_BATTLE_KILL_MONSTER, AllEnemyDead, true, 8u);
	}
	
	// event agreement remove
	void RemoveAgreement()
	{
		Messenger.RemoveListener<int>(MessageID.MSG_BATTLE_SPAWN_MONSTER, EnterViewMonster);
		Messenger.RemoveListener<int>(MessageID.MSG_BATTLE_DOOR_APPEAR, OnShowWall);
		Messenger.RemoveListener<int>(MessageID.MSG_BATTLE_DOOR_DISAPPEAR, OnHideWall);
		
		Messenger.RemoveListener<Transform>(MessageID.MSG_BATTLE_WAYPOINT_SHOW, OnShowPortal);
		Messenger.RemoveListener<int>(MessageID.MSG_BATTLE_KILL_MONSTER, AllEnemyDead);
	}
	#endregion
	
	///  Code Section, DefaulAPI
	///  ***************************************************     Mo ren jekouAPI     *************************************************************************
	#region Default dealing with API
	
	
	public void InitWallAndHero()
	{
		HerosHurtValue.Clear( );
		// This needs SceneMapManager.SceneTableData to be loaded, because the walls and the spawn
		// point come from it.
		m_sceneData = SceneMapManager.SceneTableData;
		
		for (int i = 0, max = m_sceneData.Walls.Count; i < max; i++)
		{
			EditorWallAttr attr = m_sceneData.Walls[i];
			GameObject wallModel = (GameObject)Instantiate (Resources.Load("Walls/Qiang"));	//自己加载
			
			wallModel.layer = (int)GameConst.Layer.ObstacleWall;
			// The first BoxCollider found among the children gets the wall layer as well as the
			// root.
			if (wallModel.GetComponentInChildren<BoxCollider>())
			{
				wallModel.GetComponentInChildren<BoxCollider>().gameObject.layer = (int)GameConst.Layer.ObstacleWall;
			}
			// Only the first wall with a given ID is stored, so only that wall answers door
			// messages and is destroyed in OnDestroy.
			if (!m_wallInfoDict.ContainsKey(attr.ID)) {
				m_wallInfoDict.Add(attr.ID, wallModel);
				m_wallInfoDict[attr.ID].SetActive(attr.DefaultShow);
			}
			if (wallModel.GetComponent<NavMeshObstacle>() == null) {
				wallModel.AddComponent<NavMeshObstacle>();
			}
			wallModel.transform.position = attr.Position;
			// Only the yaw of the configured rotation is kept. The wall's height scale is fixed at
			// 1.5 and its depth at 1.
			Vector3 rot = attr.Rotation.eulerAngles;
			wallModel.transform.localEulerAngles = new Vector3(0, rot.y, 0);
			wallModel.transform.localScale = new Vector3 (attr.Scale.x, 1.5f, 1);
		}
		
		Vector3 pos = new Vector3( m_sceneData.PlayerSpawn.x, BornPosY,m_sceneData.PlayerSpawn.z);
		Effect.CreateEffect( 8020003, pos, Vector3.one,Vector3.zero, null, false, false, 0f, null);
		
		// The NavMeshAgent is turned off while the hero is moved so it doesn't hold the hero at
		// the old navmesh position. It is turned back on at the spawn point.
		Player.Instance.CurHero.CharacterNavMeshAgent.enabled = false;
	  	Player.Instance.CurHero.SetPosition( m_sceneData.PlayerSpawn );	
		Player.Instance.CurHero.CharacterNavMeshAgent.enabled = true;
	}
	
	
	/// <summary>
	/// Enters the view monster  怪物出生
	/// </summary>
	/// <param name="pid">Pid.</param>
	private void EnterViewMonster(int pid)
	{
		EditorMonsterAttr attr = Singleton<MonsterTriggerManager>.Instance.GetMonsterById(pid);
		m_bornEffectAttr.ID = 8020002;
		// The birth effect sits one unit above the monster's spawn point and lasts 0.8 s, the same
		// delay DelayCreateEnemey waits before the monster appears.
		m_bornEffectAttr.Position = attr.Position + new Vector3(0, 1, 0);
		m_bornEffectAttr.Scale = Vector3.one;
		m_bornEffectAttr.Rotation = Vector3.zero;
		m_bornEffectAttr.IsRelative = false;
		m_bornEffectAttr.IsAttached = false;
		m_bornEffectAttr.LifeTime = 0.8f;
		Singleton<EffectPoolMgr>.Instance.Spawn(m_bornEffectAttr,null);
		
		StartCoroutine (DelayCreateEnemey (attr));
	}
	
	private void OnShowWall(int id)
	{
		if (m_wallInfoDict.ContainsKey(id)) {
			m_wallInfoDict[id].SetActive(true);
		}
	}
	
	private void OnHideWall(int id)
	{
		if (m_wallInfoDict.ContainsKey(id)) {
			m_wallInfoDict[id].SetActive(false);
		}
	}
	
	private void OnShowPortal(Transform trans)
	{
		GameObject gob = (GameObject)Instantiate (Resources.Load ("Effect/8020009"));
		gob.transform.position = trans.position;
	}
	
	IEnumerator DelayCreateEnemey(EditorMonsterAttr monsterAttr)
	{
		yield return new WaitForSeconds(0.8f);
		CreateEnemey(monsterAttr);
	}
	
	private void CreateEnemey(EditorMonsterAttr monsterAttr)
	{	
		Enemy enemey = Singleton<CharacterPoolMgr>.Instance.Spawn (monsterAttr.MonsterId) as Enemy;		
		// If the pool returns null, nothing is added and no creation message is sent.
		if (enemey != null) 
		{	
			enemey.Pid = monsterAttr.ID;
			AddEnemy(enemey);
			// The agent and obstacle are disabled before the position is written, so the enemy is
			// placed directly at its spawn point.
			enemey.CharacterNavMeshAgent.enabled = false;
			enemey.CharacterNavMeshObstacle.enabled = false;
			enemey.CatchedTrans.position = monsterAttr.Position;			
 			enemey.aiColomotion.m_startPoint = monsterAttr.Position;
			
			
			
			// Pooled enemies keep their tip, so a tip is made only the first time an enemy is
			// used. Each tip is also kept in m_enemyTips so OnDestroy can destroy it.
			if (enemey.m_enemyTip == null) {
				GameObject prefab = (GameObject)Instantiate(Resources.Load("UI/EnemyTip"));
				EnemyTip tip = prefab.GetComponent<EnemyTip>();
				prefab.transform.parent = WindowManager.Instance.CommonPannel.transform;
				prefab.transform.localScale = Vector3.one;
				tip.TargetT = enemey.CatchedTrans;
				enemey.m_enemyTip = tip;
				enemey.m_enemyTip.gameObject.SetActive(false);
				m_enemyTips.Add(tip);
			}
			
			Messenger.Broadcast(MessageID.MSG_BATTLE_CREATE_ENEMY_FINISH);
		}	
	}
	
	public void AddEnemy(Enemy enemy) {
		m_enemyList.Add(enemy);
	}
	
	public List<Enemy> GetMonsterList()
	{
		return m_enemyList;
	}
	
	public Vector3 GetRecentlyMonsterPos()
	{
		// Finds a target in three passes, each run only if the previous one found nothing. The
		// first picks the nearest live enemy within 10 units and 120 degrees of the hero's facing.
		// The second picks the nearest within 10 units at any angle. The third picks the nearest
		// at any distance. Example: if enemy A is 4 units behind the hero and B is 12 ahead, both
		// fail the first pass, so the second picks A. TargetEnemy is set as a side effect, and
		// with no live enemy the result is Vector3.zero with a null target.
		m_TargetEnemy = null;
		if (m_enemyList.Count <= 0 || m_enemyList == null) {
			return Vector3.zero;	
		}
		float minDistance = 10000;
		float distance = 0;
		Vector3 recentlyPos = Vector3.zero;
		float angle = 0;
		for (int i = 0, max = m_enemyList.Count; i < max; i++) {
			if (m_enemyList[i].Dead) {
				continue;
			}
			distance = GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_enemyList[i].CatchedTrans.position);
			angle = Vector3.Angle(Player.Instance.CurHero.CatchedTrans.forward, (m_enemyList[i].CatchedTrans.position - Player.Instance.CurHero.CatchedTrans.position).normalized);
			// Because the comparison is <=, a tie goes to the later enemy in the list.
			if (distance <= minDistance && angle <= 120 && distance <= 10)
			{
				recentlyPos = m_enemyList[i].CatchedTrans.position;
				m_TargetEnemy = m_enemyList[i];
				minDistance = distance;
			}
		}
		minDistance = 100000;
		if (m_TargetEnemy == null) {
			for (int i = 0, max = m_enemyList.Count; i < max; i++) {
				if (m_enemyList[i].Dead) {
					continue;
				}
				distance = GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_enemyList[i].CatchedTrans.position);
				if (distance <= minDistance && distance <= 10)
				{
					recentlyPos = m_enemyList[i].CatchedTrans.position;
					m_TargetEnemy = m_enemyList[i];
					minDistance = distance;
				}
			}
		}
		minDistance = 100000;
		if (m_TargetEnemy == null) {
			for (int i = 0, max = m_enemyList.Count; i < max; i++) {
				if (m_enemyList[i].Dead) {
					continue;
				}
				distance = GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_enemyList[i].CatchedTrans.position);
				if (distance <= minDistance)
				{
					recentlyPos = m_enemyList[i].CatchedTrans.position;
					m_TargetEnemy = m_enemyList[i];
					minDistance = distance;
				}
			}
		}
		return recentlyPos;
	}
	
	/// <summary>
	/// 检测场景中是否有boss怪
	/// </summary>
	/// <returns></returns>
	public bool IsHasBoss()
	{
		// The first boss found is stored in BossEnemy. When none is found, BossEnemy keeps its
		// earlier value.
		for (int i = 0, max = m_enemyList.Count; i < max; i++) {
			if(m_enemyList[i].MonsterType == Enemy.EnemyType.Boss)
			{
				BossEnemy = m_enemyList[i];
				return true;
			}
		}
		
		return false;
	}
	
	public List<CharacterBase> GetAllCharacters()
	{
		// The result is a new list holding only enemies, so callers can change it without touching
		// m_enemyList.
		List<CharacterBase> result = new List<CharacterBase>();
		result.AddRange(m_enemyList.ToArray());
		return result;
	}
	
//		/// <summary>
//		/// 移除一个角色.
//		/// </summary>
//		/// <param name="character"></param>
	public void RemoveEnemy(Enemy enemy)
	{
		m_enemyList.Remove(enemy);		
   	}
	
	public void RemoveCharacter(CharacterBase character)
	{
		if (character != null)
		{
			// Only enemies are tracked, so other role types are ignored.
			CharacterType type = character.RoleType;		
			if( type == CharacterType.Enemy ) {				
				RemoveEnemy( character as Enemy );				
			} 
		}
	}
	
//		/// <summary>
//		/// 移除所有角色.
//		/// </summary>	
	public void RemoveAllCharacters()
	{
		// The loop runs over a copy, so changes to the enemy list during recycling don't disturb
		// it. The list is cleared afterward in any case.
		CharacterBase[] array = GetAllCharacters().ToArray();
		for (int i = 0, max = array.Length; i < max; i++) {
			Singleton<CharacterPoolMgr>.Instance.Recycle(array[i]);
		}
		m_enemyList.Clear();
	}
	
//		/// <summary>
//		/// 获取除了我自己,队友和门外的角色
//		/// </summary>
//		/// <returns>The other soldier and monster.</returns>
	public List<CharacterBase> GetOtherSoldierMonster()
	{
		List<CharacterBase> result = new List<CharacterBase>();
		result.AddRange(m_enemyList.ToArray());
		return result;
    }  
	
	
	/// <summary>
	/// 获取场景内的所有敌方和我方人员
	/// </summary>
	/// <returns>The all charactors.</returns>
	/// <param name="local">If set to <c>true</c> local.</param>
	public List<CharacterBase> GetAllCharactors(bool local = true)
	{
		// The local flag is ignored, and only enemies are returned.
		return GetOtherSoldierMonster();
	}
	
	public void PauseAllEnemy()
	{ 
		// Each enemy's AIColomotion is disabled and its state forced to Idle. RestoreAllEnemy
		// re-enables the AI but doesn't change the state back.
		int max = m_enemyList.Count;
		for (int i = 0; i < max; i++) {
			m_enemyList[i].transform.GetComponent<AIColomotion>().enabled = false;
			m_enemyList[i].SwitchToState(ActStateType.Idle);
		}
	}
	
	public void RestoreAllEnemy()
	{
		int max = m_enemyList.Count;
		for (int i = 0; i < max; i++) {
			m_enemyList[i].transform.GetComponent<AIColomotion>().enabled = true;
		}
	}
	
	/// <summary>
	/// Handles the kill message, which carries the killed enemy's table ID. It returns early when
	/// the table has no row for that ID.
	/// </summary>
	public void AllEnemyDead( int enemylID )
	{
		EnemysTable enemyInfo = (EnemysTable)TableManager.GetTableData((int)TableID.EnemysTableID, enemylID);
		if( enemyInfo == null )
		{
			return;
		}
		// BossDeadTime is in milliseconds, so 1500 gives a 1.5 s timer. The game runs at the
		// hero's TimeScale until RestoreGameSpeed sets it back to 1. StopTimer is called first so
		// that a pending restore from an earlier kill is replaced by this one.
		if( enemyInfo.BossDeadTime > 0 )
		{
			Time.timeScale = Player.Instance.CurHero.TimeScale;
			TimerManager.StopTimer(RestoreGameSpeed);
			TimerManager.StartTimer(RestoreGameSpeed, enemyInfo.BossDeadTime * 0.001f);
		}
		
		// Every enemy whose table EnemyID differs from the killed one has its HP set to 0, its HUD
		// bar refreshed and Deading called. Enemies that share the killed ID are left as they are.
		for (int i = 0, max = m_enemyList.Count; i < max; i++) {
			if( m_enemyList[i].MonsterTable.EnemyID == enemylID )
			{
				continue;
			}
			
			m_enemyList[i].CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, 0);	
    		m_enemyList[i].Hud.SetPercent(m_enemyList[i].CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HP], m_enemyList[i].CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX]);		
    		m_enemyList[i].Deading();  
		}
  	}
	
	public void RestoreGameSpeed()
	{
		Time.timeScale = 1.0f;
	}
	
#endregion
}
