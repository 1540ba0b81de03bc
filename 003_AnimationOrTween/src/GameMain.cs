/*
 * Persistent root object that boots the game. The first instance to wake records itself in m_self,
 * applies screen and frame-rate settings, loads the data tables and initialises the managers in a
 * fixed sequence. Start then keeps it across scenes and switches to the Login scene. Each frame,
 * Update handles the Escape key and calls the delegates added through RegisterUpdate, and
 * LateUpdate does the same for RegisterLateUpdate. It also polls for joysticks and unloads assets
 * whenever a scene loads.
 */
using UnityEngine;
using Cmd;
using System;

public class GameMain : MonoBehaviour
{
	[HideInInspector]
	public const bool IS_USE_NETWORK = true;          //是否使用网络连接服务器

	public const bool IS_ENABLE_RECHARGE = false;     //是否启用充值

	public const string SUPPORT_LANG = "zh";          //支持的语言

	public const string SOFT_VERSION = "1.2.1";       //客户端版本

	public static int QualityLevel = 3;               //质量等级
	public static string mStaCurrentLang = SUPPORT_LANG;//默认语言
    public static string mStaResourceVer = "1.1.1";   //资源版本
    public static string mStaIMapResourceVer = "1.0.0";   //读取地图文件资源版本,由于地图文件在AB设置之前打包，所以版本号方法要单独

	public const int MIN_PASSWORD_LEN = 6;            //最小密码长度
	public const int MAX_PASSWORD_LEN = 8;            //最大密码长度

	public const int MIN_USER_NAME_LEN = 5;           //最小用户名长度

    /// <summary>
    /// Returns null before the first Awake and after OnDestroy.
    /// </summary>
    public static GameObject MainGameObject           //游戏的根节点
	{
		get 
		{ 
			if(m_self!=null)
			{
				return m_self.CatchedGo;
			}
			return null;
		}
	}

	public static int RoomMode                       //多人模式，类型(1PVE)
    {
        get;
        set;
    }

	public static int RoomDefficulty                 //多人模式，难度
    {
        get;
        set;
    }

	public static string RoomKey                     //多人模式，房间密钥
    {
        get;
        set;
    }

	public static int RoomTargetCid                  //多人模式，房主编号
    {
        get;
        set;
    }

    public static bool CanInviteFriend
    {
        get;
        set;
    }

    public static byte[] mStaNwEncodeKey;


    //SDK需要参数
    public int uerId;
    public string userName;
    public int pid;
	//是否启用陀螺仪
	[System.NonSerialized]
	public static bool HasGyro;
	public static bool NoUI;

	public static bool IsHaveJoystick;

    /// <summary>
    /// First instance to run Awake. MainGameObject reads its cached game object.
    /// </summary>
    private static GameMain m_self = null;
    private GameObject      CatchedGo = null;

    public static int FirstPayStatus;

    //VVV------------VVV  全局ＭＯＮＯ更帧报告　VVV-----------------VVV
    private static UpdatePerFrame m_updateDelg;
    private static LateUpdatePerFrame m_lateUpdateDelg;
    //^^^------------^^^  全局ＭＯＮＯ更帧报告　^^^-----------------^^^

    public static void RegisterUpdate(UpdatePerFrame update)
    {
        // Null is ignored. Adding the same delegate twice makes it run twice per frame, and each
        // unregister removes one copy.
        if (update != null)
        {
            m_updateDelg += update;
        }
    }

    public static void RegisterLateUpdate(UpdatePerFrame lateUpdate)
    {
        if (lateUpdate != null)
        {
            // The late-update list holds a LateUpdatePerFrame created around the given
            // UpdatePerFrame.
            m_lateUpdateDelg += new LateUpdatePerFrame(lateUpdate);
        }
    }

    public static void UnRegisterUpdate(UpdatePerFrame update)
    {
        if (update != null)
        {
            m_updateDelg -= update;
        }
    }

    public static void UnRegisterLateUpdate(UpdatePerFrame lateUpdate)
    {
        if (lateUpdate != null)
        {
            m_lateUpdateDelg -= new LateUpdatePerFrame(lateUpdate);
        }
    }

    void Awake()
    {
        // 驻留场景
        if (m_self != null) 
            return;

        // Only the first instance gets here. A later GameMain returns before touching any static
        // state.
        m_self = this;
        CatchedGo = gameObject;
        HasGyro = SystemInfo.supportsGyroscope;
        Input.compensateSensors = true;
        // Replaces the default of 3 whenever the root starts.
        QualityLevel = 1;

		// Only densities above 160 are recorded. Otherwise GlobalMacro.screenDpi keeps its own
		// value.
		if (Screen.dpi > 160)
		{
			GlobalMacro.screenDpi = Screen.dpi;
		}
        if (Screen.width > 1920)
        {
            // Any screen wider than 1920 pixels is reset to 1920x1080 fullscreen.
            Screen.SetResolution(1920, 1080, true);
        }

        Application.targetFrameRate = 30;
		// Width over height. For example, 1280x720 gives about 1.78.
		GlobalMacro.screenRatio = (float)Screen.width / (float)Screen.height;

        // 加载系统所有的数据表格
        TableAllLoad.LoadAllTableData();

        // 主界面的管理容器
        Singleton<MainWindowManager>.Instance.Init();

        // 其他全局的系统
        TableManager.Init();
        PrefabPathInfo.InitPrefabPath();
		
		CharacterFactory.Init();
		TipsManager.Init();
		
		TimerManager.Init();
		BulletEffectMgr.Init();
		Singleton<NewGuideManager>.Instance.Init();
		
        // 玩家信息全局初始化
        Player.Instance.Init();

        // 通用界面
        UIView.Init();
        
        Singleton<StrengthManager>.Instance.Init();
        Singleton<StoryManager>.Instance.Init();
        Singleton<DropManager>.Instance.Init();
        Singleton<LevelManager>.Instance.Init();
        Singleton<BattleManager>.Instance.Init();

        SceneMapManager.Init();
        Singleton<BattlePropManager>.Instance.InitProp();
        AudioManager.Instance.Init();
        ResourceMgr.Init();
        Singleton<SDKManager>.Instance.init();
        Singleton<SDKManager>.Instance.InitData();
        // Both analytics events are sent once per root start, after the SDK is initialised.
        Singleton<SDKManager>.Instance.doEvent("game_entryall");
        Singleton<SDKManager>.Instance.doEvent("game_entryper");

    }

    void Start()
    {
        // Keeps the root, and with it the per-frame delegates, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        // Polls for controllers by method name after one second, then every 1.2 seconds, so
        // renaming CheckForControllers stops the polling.
        InvokeRepeating("CheckForControllers", 1.0f, 1.2f);

        SceneSwitcher.SwitchToScene("Login");

        Messenger.AddListener((uint)MessageID.MSG_LOCAL_LEVEL_GAMING, ConfirmQuitToLogin, true, 8);
        Messenger.AddListener((uint)MessageID.MSG_LOCAL_LEVEL_CHOOSE, ConfirmQuitToLogin, true, 8);
    }

    void OnLevelWasLoaded()
    {
        // 在独立加载时，顺便清理以下资源
        ResourceMgr.UnloadAllAssets();
    }

	void CheckForControllers()
	{
		string[] names = Input.GetJoystickNames();
		// The flag changes only on transitions: true once any joystick name is reported, false
		// when none remain.
		if (!IsHaveJoystick && names.Length > 0)
		  IsHaveJoystick = true;
		else 
		if (IsHaveJoystick && names.Length <= 0)
		  IsHaveJoystick = false;
	}

    void DelayToLoadLoginWindow()
    {
		// 进入游戏菜单
        SceneSwitcher.SwitchToScene(SceneID.SCENE_MENU);
    }

	void QuitGame()
	{
		Application.Quit();
	}

	void Update()
	{
		// Escape asks for confirmation first. Confirm calls Application.Quit, and cancel has no
		// callback.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			WindowManager.OpenConfirmWindow(Localization.Get("COMMON_CONFIRM"), Localization.Get("COMMON_CANCEL"), 
              Localization.Get("COMMON_WARN"), Localization.Get("COMMON_QUITGAME"), new ConfirmWindowCallback(Application.Quit), null, 100);
		}

		if (m_updateDelg != null)
		{
			// Every registered delegate receives this frame's deltaTime, in the order they were
			// added.
			m_updateDelg(Time.deltaTime);
		}
	}

	void LateUpdate()
	{
		if (m_lateUpdateDelg != null)
		{
			m_lateUpdateDelg(Time.deltaTime);
		}
	}

    void OnDestroy()
    {
        // Clears the singleton so MainGameObject returns null from now on.
        m_self = null;
        ResourceMgr.UnloadAllAssets();
    }

	public static void QuitToLogin()
	{
	}

	private void ConfirmQuitToLogin()
	{
	}
}
