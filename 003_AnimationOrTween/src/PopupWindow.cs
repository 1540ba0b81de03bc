/*
 * Opens the shared popup through WindowManager and lets the caller set texts, button labels, an OK
 * icon and per-button callbacks with an argument. OnOpen resets the callbacks, tip, Cancel button
 * and icon, so setters must follow Open, and a one-button or icon setup lasts only until the next
 * open.
 */
using UnityEngine;

/// <summary>
/// The common two-button popup (window 10). The caller fills it after Open(). OK and Cancel close
/// it, then call their callback with the argument given with it.
/// </summary>
public class PopupWindow : WindowBase
{
    public UILabel TitleLabel;
    public UILabel ContextLabel;
    public UILabel TipLabel;
    public UILabel OkLabel;
    public UILabel CancelLabel;
    public UISprite OkIcon;
    public GameObject OkBtn;
    public GameObject CancelBtn;

    private Callback<object> m_okCb;
    private Callback<object> m_cancelCb;
    private object m_okArg;
    private object m_cancelArg;

    public static PopupWindow Open()
    {
        // The result comes from an as cast, so it is null if the opened window is not a
        // PopupWindow.
        return WindowManager.OpenWindow((int)WindowType.PopupWindow) as PopupWindow;
    }

    protected override void Awake()
    {
        base.Awake();
        // The handlers read the fields when clicked, so callbacks set after Awake still apply.
        UIEventListener.Get(OkBtn).onClick = delegate { Answer(m_okCb, m_okArg); };
        UIEventListener.Get(CancelBtn).onClick = delegate { Answer(m_cancelCb, m_cancelArg); };
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // The window is reused, so what the last caller set is cleared.
        m_okCb = null;
        m_cancelCb = null;
        TipLabel.text = string.Empty;
        CancelBtn.SetActive(true);
        OkIcon.gameObject.SetActive(false);
    }

    private void Answer(Callback<object> cb, object arg)
    {
        // The callback runs before Close; with none set the button just closes the window.
        if (cb != null)
        {
            cb(arg);
        }
        Close();
    }

    public void setTile(string text)
    {
        TitleLabel.text = text;
    }

    public void setContext(string text)
    {
        ContextLabel.text = text;
    }

    public void setTip(string text)
    {
        TipLabel.text = text;
    }

    public void setOkLabel(string text)
    {
        OkLabel.text = text;
    }

    public void setCancelLabel(string text)
    {
        CancelLabel.text = text;
    }

    public void setOneBtn()
    {
        // Hides Cancel for this opening only; OnOpen shows it again.
        CancelBtn.SetActive(false);
    }

    public void setContextSize(int size)
    {
        ContextLabel.fontSize = size;
    }

    public void setOkIcon(string spriteName)
    {
        OkIcon.spriteName = spriteName;
        OkIcon.gameObject.SetActive(true);
    }

    public void setOkCallBack(Callback<object> cb, object arg)
    {
        // The argument is stored alongside and passed back unchanged when OK is pressed.
        m_okCb = cb;
        m_okArg = arg;
    }

    public void setCancelCallBack(Callback<object> cb, object arg)
    {
        m_cancelCb = cb;
        m_cancelArg = arg;
    }
}
