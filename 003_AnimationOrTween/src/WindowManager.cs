using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the UI root (MainUIRoot) and keeps it across scenes. Each window is made once from its
/// prefab under the root and reused; open windows form a stack with AlwaysTop windows above the rest.
/// </summary>
public class WindowManager : MonoBehaviour
{
    /// <summary>
    /// Parent of tips, floaters and enemy pointers.
    /// </summary>
    public Transform CommonPannel;

    private static WindowManager m_self;
    private static Dictionary<int, PrefabInfo> m_prefabInfo = new Dictionary<int, PrefabInfo>();
    private static Dictionary<int, WindowBase> m_windows = new Dictionary<int, WindowBase>();
    private static List<WindowBase> m_opened = new List<WindowBase>();

    public static WindowManager Instance
    {
        get
        {
            // The login scene has no GameCoreController to make the root, so the first use makes it.
            if (m_self == null)
            {
                Instantiate(ResourceMgr.LoadAsset((int)ResourceID.MainUIRoot, typeof(GameObject), false));
            }
            return m_self;
        }
    }

    void Awake()
    {
        // GameCoreController makes a root in every new scene; the first root stays.
        if (m_self != null)
        {
            Destroy(gameObject);
            return;
        }
        m_self = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Makes a window closed, as the scene that holds it would, so that code run before it opens finds it.
    /// </summary>
    public static void LoadWindow(int id)
    {
        GetWindow(id).gameObject.SetActive(false);
    }

    public static void SetWindowPrefabInfo(int id, string path, string name, bool isInternal)
    {
        m_prefabInfo[id] = new PrefabInfo(path, name, isInternal);
    }

    /// <summary>
    /// No extra arguments reach OnOpen as null.
    /// </summary>
    public static WindowBase OpenWindow(int id, params object[] args)
    {
        WindowBase win = GetWindow(id);
        m_opened.Remove(win);
        if (win.SortType == WindowSortType.Normal)
        {
            WindowBase below = Current();
            if (below != null && below.Actived)
            {
                below.OnDeactive();
            }
            m_opened.Insert(m_opened.IndexOf(below) + 1, win);
        }
        else
        {
            m_opened.Add(win);
        }
        Show(win, args == null || args.Length == 0 ? null : args);
        return win;
    }

    /// <summary>
    /// Opens a window embedded in another (the caller reparents it), outside the stack. The args are
    /// never null, so the window takes its embedded layout.
    /// </summary>
    public static WindowBase OpenSubWindow(int id, WindowBase parent, int layer)
    {
        WindowBase win = GetWindow(id);
        Show(win, new object[] { parent, layer });
        return win;
    }

    /// <summary>
    /// The id of the top Normal window, 0 when none is open.
    /// </summary>
    public static int GetCurrentWindow()
    {
        WindowBase top = Current();
        foreach (KeyValuePair<int, WindowBase> pair in m_windows)
        {
            if (pair.Value == top)
            {
                return pair.Key;
            }
        }
        return 0;
    }

    public static void CloseCurrentWindow()
    {
        WindowBase top = Current();
        if (top != null)
        {
            top.Close();
        }
    }

    public static void CloseAllWindow()
    {
        CloseFrom(0);
    }

    /// <summary>
    /// Closes every window above the bottom one, which becomes active again.
    /// </summary>
    public static void CloseAllWindowReturnToFirst()
    {
        CloseFrom(1);
    }

    public static void OpenConfirmWindow(string ok, string cancel, string title, string text,
        ConfirmWindowCallback okCb, ConfirmWindowCallback cancelCb, int depth)
    {
        PopupWindow pw = PopupWindow.Open();
        pw.setOkLabel(ok);
        pw.setCancelLabel(cancel);
        pw.setTile(title);
        pw.setContext(text);
        pw.setOkCallBack(delegate { if (okCb != null) okCb(); }, null);
        pw.setCancelCallBack(delegate { if (cancelCb != null) cancelCb(); }, null);
        pw.MainPanel.depth = depth;
    }

    /// <summary>
    /// Called by WindowBase.Close. The window under a closed top window becomes active again.
    /// </summary>
    public static void CloseWindow(WindowBase win)
    {
        if (!win.gameObject.activeSelf)
        {
            return;
        }
        m_opened.Remove(win);
        if (win.Actived)
        {
            win.OnDeactive();
        }
        win.gameObject.SetActive(false);
        win.OnClose();
        WindowBase top = Current();
        if (top != null && !top.Actived)
        {
            top.OnActive();
        }
    }

    private static WindowBase GetWindow(int id)
    {
        WindowBase win;
        if (!m_windows.TryGetValue(id, out win))
        {
            PrefabInfo info = m_prefabInfo[id];
            Object prefab = ResourceMgr.LoadAsset(info.Path, info.Name, typeof(GameObject), false, info.IsInternal);
            win = NGUITools.AddChild(Instance.gameObject, prefab as GameObject).GetComponent<WindowBase>();
            m_windows.Add(id, win);
        }
        return win;
    }

    private static void Show(WindowBase win, object[] args)
    {
        // A window last shown embedded in another comes back under the root.
        win.transform.parent = Instance.transform;
        win.gameObject.SetActive(true);
        win.OnOpen(args);
        win.OnActive();
        if (win.IsPlayOpenSound)
        {
            AudioManager.PlaySound(AudioEnum.OpenWindow, win.transform);
        }
    }

    private static WindowBase Current()
    {
        for (int i = m_opened.Count - 1; i >= 0; i--)
        {
            if (m_opened[i].SortType == WindowSortType.Normal)
            {
                return m_opened[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Closes from the bottom up, so no window about to close is made active on the way.
    /// </summary>
    private static void CloseFrom(int first)
    {
        List<WindowBase> wins = new List<WindowBase>(m_opened);
        for (int i = first; i < wins.Count; i++)
        {
            wins[i].Close();
        }
    }
}
