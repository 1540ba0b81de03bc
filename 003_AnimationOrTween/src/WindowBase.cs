using UnityEngine;

/// <summary>
/// Base of the windows WindowManager opens. A window gets OnOpen(args) then OnActive when opened,
/// OnDeactive when a window opens over it, OnActive again when that one closes, and OnClose.
/// </summary>
public class WindowBase : MonoBehaviour
{
    public bool IsPlayOpenSound = true;
    public WindowSortType SortType = WindowSortType.Normal;

    /// <summary>
    /// True between OnActive and OnDeactive.
    /// </summary>
    public bool Actived { get; private set; }

    public UIPanel MainPanel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public Transform CatchedTransform
    {
        get { return transform; }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void OnOpen(object[] args)
    {
    }

    public virtual void OnActive()
    {
        Actived = true;
    }

    public virtual void OnDeactive()
    {
        Actived = false;
    }

    public virtual void OnClose()
    {
    }

    public void Close()
    {
        WindowManager.CloseWindow(this);
    }
}
