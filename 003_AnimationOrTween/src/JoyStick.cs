/*
 * Turns drags on an NGUI joystick into hero movement. Start stores the stick centre in screen
 * pixels and the knob's travel limit. OnPress re-runs Start and arms the stick, and OnDrag feeds
 * each touch to ProcessTouch. ProcessTouch clamps the knob, turns the offset into a world
 * direction through the camera's rotation and tells the current hero to run one unit that way.
 * Update repeats the run command while dragging, and OnDragEnd and OnDisable recentre the knob and
 * clear the direction or the flags.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{
    public GameObject WidgetGO;
    public BoxCollider BoxColl;
    public UISprite Circle;
    public Transform Stick;

    private bool                        m_isDrag;
    private bool                        m_pressed;
    private Vector3                     m_touchPosNGUI;
    private Vector2                     m_centerPos;                // 摇杆中心位置
    private Vector2                     m_currentTouchPos;          // 当前触点位置
    private Vector3                     m_moveDirection;            
    private Vector3                     m_recordDir;          

    [HideInInspector]
    public GameObject                   CatchedGO;
    [HideInInspector]
    public Transform                    CatchedTrans;
    private Vector3                     m_touchDirection;           // 摇杆方向
    private float                       m_YRatio;                   // Y方向平移与X方向平移比例
    public static JoyStick              Instance;
    /// <summary>
    /// This is the same flag as m_enable. OnPress sets it to the pressed state, OnDisable clears
    /// it, and Update does nothing while it is false.
    /// </summary>
    public bool                        JoyStickEnable
    {
        get { return m_enable; }
        set { m_enable = value; }
    }

    private bool        m_enable;

    public bool Pressed
    {
        get { return m_pressed; }
        set { m_pressed = value; }
    }

	public bool Enable;

    private float value = 1;
    /// <summary>
    /// This is direction
    /// </summary>
    public Vector3 MoveDirection { get { var a = m_moveDirection; a.y = 0; a.Normalize(); return a; } }

    /// <summary>
    /// Maps the 2D stick offset (x, y) onto the ground plane as (x, 0, y). For any non-zero offset,
    /// it then rotates the result from camera space into world space.
    /// </summary>
    void SetDirection(Vector2 joyPos)
    {
        m_moveDirection.x = joyPos.x;
        m_moveDirection.z = joyPos.y;
        m_moveDirection.y = 0;
        // Convert from screen to world space
        if (joyPos.x != 0 || joyPos.y != 0)
        {
            if (MainCamera.IsGodView)
            {
                m_moveDirection = MainCamera.Instance.CatchedTrans.TransformDirection(m_moveDirection);
            }
            else
            {
                m_moveDirection = MainCamera.Instance.CatchedTrans.TransformDirection(m_moveDirection);
            }
        }
    }

    void Awake()
    {
        this.CatchedGO = gameObject;
        this.CatchedTrans = transform;
        WidgetGO.SetActive(true);
    }     

    private float       m_NGUIScale = 1.0f;               // 缩放系数
    private float       m_stickMoveLimit = 1;           // 摇杆活动范围
    private float       m_elapse = 0.5f;
    void Start()
    {
        // Start also runs from OnPress, so the singleton, the centre and the limit are refreshed
        // on every press.
        Instance = this;
        UIRoot uiRoot = transform.root.GetComponent<UIRoot>();
        if (uiRoot != null)
            m_NGUIScale = uiRoot.pixelSizeAdjustment;               // 获取PixelSizeAdjustment的数据
        Camera cam = NGUITools.FindInParents<UnityEngine.Camera>(transform);// 获取当前摄像机
        if (cam != null)
        {
            // Storing the centre in screen pixels lets it be compared directly with
            // UICamera.lastTouchPosition.
            m_centerPos = cam.WorldToScreenPoint(Circle.transform.position);      // 记录摇杆中心
        }
        else
        {
            m_centerPos = (Circle.transform.position - uiRoot.transform.position) / uiRoot.transform.localScale.x * m_NGUIScale;      // 记录摇杆中心
        }
        // Knob travel is 0.4 of the circle's width, so a circle 200 wide allows 80 units.
        m_stickMoveLimit = Circle.localSize.x * 0.4f;           // 半径的一半

        if (MainCamera.Instance != null)
        {
            // This is the reciprocal of the sine of the camera's pitch; a 30 degree pitch gives 2.
            m_YRatio = Mathf.Abs(1 / Mathf.Sin(MainCamera.Instance.transform.localEulerAngles.x * Mathf.Deg2Rad));
        }
    }

    Vector3         m_stickOriPos = Vector3.zero;
     
    /// <summary>
    /// Virtual joystick pressed callback
    /// </summary>
    /// <param name="pressed"></param>
    public void OnPress(bool pressed)
    {
        Start();
        if (!pressed)
            Enable = true;
        m_enable = pressed;
        m_pressed = pressed;
        // This only records the touch; the knob and the hero react once drag events arrive.
        m_currentTouchPos = UICamera.lastTouchPosition;
        
        if (pressed)
        {
            // The guide step advances only while the guide waits for a message and both the
            // highest level and the highest section are 1.
            if (NewGuideManager.Instance.IsWaitingMsg && LevelManager.Instance.GetMaxLevel() == 1 && LevelManager.Instance.GetMaxSectin() == 1)
            {
                Messenger.Broadcast<int>(MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, (int)GuideEnum.BATTLE_OP);
            }
        }
    }

    /// <summary>
    /// During the drag
    /// </summary>
    void OnDrag()
    {
        m_isDrag = true;
        m_currentTouchPos = UICamera.lastTouchPosition;
        ProcessTouch();
        
    }

    /// <summary>
    /// Drag and end
    /// </summary>
    void OnDragEnd()
    {
        m_isDrag = false;
        Stick.localPosition = m_stickOriPos;
        m_moveDirection = Vector3.zero;
		m_recordDir = m_moveDirection;
        // The hero keeps moving if its current skill has ReleaseType 3 and is running; otherwise
        // it is stopped.
        if (Player.Instance.CurHero.CurrentSkill != null && Player.Instance.CurHero.CurrentSkill.skillTable != null && Player.Instance.CurHero.CurrentSkill.skillTable.ReleaseType == 3 && Player.Instance.CurHero.CurrentSkill.IsRunning)
        {
        }
        else
        {
            Player.Instance.CurHero.StopMove();
        }
    }

    void Update()
    {
        if (JoyStickEnable == false)
        {
            return;
        }
        if (m_enable == false)
        {
            return;
        }
        if (m_isDrag)
        {
            // God view recomputes from the last touch every frame, so holding a finger still keeps
            // the hero running.
            if (MainCamera.IsGodView)
            {
                ProcessTouch();
                Player.Instance.CurHero.RunToPosition(m_moveDirection.normalized + Player.Instance.CurHero.transform.localPosition);
            }
            else
            {
                // Other views resend the stored touch direction only after the hero has left the
                // Run state.
                if (Player.Instance.CurHero.CurrentStateType != ActStateType.Run)
                {
                    m_elapse = 0.5f;
                    SetDirection(m_touchDirection);
                    m_recordDir = m_moveDirection;
                    // The target is one unit from the hero's local position along the direction,
                    // so the run order must be renewed to keep the hero moving.
                    Player.Instance.CurHero.RunToPosition(m_moveDirection.normalized + Player.Instance.CurHero.transform.localPosition);
                }
            }
        }
    }

    /// <summary>
    /// Deals with the position of the direction button for moving the character,and the relationship between the moving direction and the camera
    /// </summary>
    private void ProcessTouch()
    {
        m_touchDirection = (m_currentTouchPos - m_centerPos);// 计算触点位置与摇杆中心的距离
        // value is 1, so distance is the raw pixel offset from the centre.
        float distance = m_touchDirection.magnitude * value;
        if (distance > m_stickMoveLimit) //摇杆是否超过活动范围
        {
            // Past the limit, the knob is pinned to the rim: a 160-pixel offset with a limit of 80
            // places it at half the offset.
            Stick.localPosition = m_touchDirection * m_stickMoveLimit / distance; 
        }
        else
        {
            Stick.localPosition = m_touchDirection.normalized * distance;
        }
        if (m_enable)
        {
            SetDirection(m_touchDirection);
            float angle = Vector3.Angle(m_recordDir, m_moveDirection);
            m_elapse = 0.5f;
            m_recordDir = m_moveDirection;
            Player.Instance.CurHero.RunToPosition(m_moveDirection.normalized + Player.Instance.CurHero.transform.localPosition);
        }
    }

    /// <summary>
    /// Disable zhe virtual joystick
    /// </summary>
    public void OnDisable()
    {
        // m_stickOriPos is zero, so the knob returns to its local origin. Clearing both flags
        // makes Update ignore input until the next press.
        Stick.localPosition = m_stickOriPos;
        Pressed = false;
        JoyStickEnable = false;
    }
}
