/*
 * Waiting window kept on top that stays blank for its first 0.8 s, then shows its main panel with
 * a cycling dots label. After 10 s it can show a cancel button. OnOpen resets the timers and reads
 * the tips text, cancelability and cancel callback from args. Update drives all timing from
 * Time.deltaTime, and OnCancel runs the callback and then closes.
 */
using UnityEngine;

/// <summary>
/// 等待Window
/// </summary>
public class WaittingWindow : WindowBase
{
    #region Member Variable
    public const float WAITTING_TIME_MAX = 10.0f;
    public const float SHOW_TIME = 0.8f;

    public UILabel label;
    public UILabel TipsLabel;
    public GameObject CancalBtn;
    public GameObject WindowMain;

    // 已等待时间
    private float time = 0;
    // 动态文本计时器
    private float textTimer = 0;
    // 更新间隔
    private const float updateInterval = 0.1f;
    /// <summary>
    /// 取消等待后，回调
    /// </summary>
    private ConfirmWindowCallback cancel;
    /// <summary>
    /// 是否可取消
    /// </summary>
    private bool canBeCancel;
    /// <summary>
    /// 是否已经显示Btn
    /// </summary>
    private bool btnShowed;
    #endregion Member Variable
    #region Override Methods
    protected override void Awake()
    {
        base.Awake();
        SortType = WindowSortType.AlwaysTop;
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        label.text = ".";
        time = 0;
        textTimer = 0;
        btnShowed = false;
        CancalBtn.SetActive(false);
        // When given, args must hold a string, a bool and a ConfirmWindowCallback at indices 0 to
        // 2; a shorter array throws, and a non-bool at index 1 fails the cast.
        if (args != null)
        {
            TipsLabel.text = args[0] as string;
            canBeCancel = (bool)args[1];
            cancel = args[2] as ConfirmWindowCallback;
        }
        else
        {
            TipsLabel.text = Localization.Get("COMMON_WAITTING");
            canBeCancel = false;
            cancel = null;
        }
         

        // The panel stays hidden until SHOW_TIME, so waits shorter than 0.8 s never show it.
        WindowMain.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
        TipsLabel.text = null;
    }

    void Update()
    {
        time += Time.deltaTime;
        textTimer += Time.deltaTime;

        if (time >= SHOW_TIME&&!WindowMain.activeSelf)
        {
            WindowMain.SetActive(true);
        }

        // One dot is added roughly every 0.1 s: "." grows to six dots, and the seventh append
        // resets to one, a cycle of six states; resetting to 0 drops any overshoot.
        if (textTimer > updateInterval)
        {
            label.text += ".";

            if (label.text.Equals("......."))
            {
                label.text = ".";
            }

            textTimer = 0;
        }

        // The button appears only once the window has been open longer than WAITTING_TIME_MAX, and
        // only if OnOpen allowed cancelling.
        if (canBeCancel && time > WAITTING_TIME_MAX&&!btnShowed)
        {
            CancalBtn.SetActive(true);
        }
    }
    #endregion Override Methods

    #region Button Event

    /// <summary>
    /// 取消 事件
    /// </summary>
    public void OnCancel()
    {
        // The callback runs before Close, while the window is still open.
        if (cancel != null)
        {
            cancel();
        }
        Close();
    }

    #endregion
}
