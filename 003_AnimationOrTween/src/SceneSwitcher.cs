using UnityEngine;

/// <summary>
/// Loads scenes by name. Scenes hold no objects here, so once a scene is loaded this does what its
/// objects would start: the login window, or the scene's GameCoreController, a battle scene's
/// battle window (closed), SceneMapManager.InitScene, and the main window in the main city.
/// </summary>
public class SceneSwitcher : MonoBehaviour
{
    /// <summary>
    /// Set when a switch starts, so code run during the load sees the new name.
    /// </summary>
    public static string CurrentSceneName;

    private static string m_loading;
    private static SceneSwitcher m_self;

    public static void SwitchToScene(string name)
    {
        if (Begin(name))
        {
            Application.LoadLevel(name);
        }
    }

    public static void SwitchToSceneAsync(string name)
    {
        if (Begin(name))
        {
            Application.LoadLevelAsync(name);
        }
    }

    /// <summary>
    /// A second request for the scene already loading is dropped (GameMain.Start asks for "Login"
    /// again). Reloading the current scene is allowed: a retry or the next floor may use it.
    /// </summary>
    private static bool Begin(string name)
    {
        if (name == m_loading)
        {
            return false;
        }
        if (m_self == null)
        {
            m_self = new GameObject("SceneSwitcher").AddComponent<SceneSwitcher>();
            DontDestroyOnLoad(m_self.gameObject);
        }
        m_loading = name;
        CurrentSceneName = name;
        return true;
    }

    void OnLevelWasLoaded()
    {
        m_loading = null;
        // The last scene's windows go with it.
        WindowManager.CloseAllWindow();
        if (CurrentSceneName == "Login")
        {
            WindowManager.OpenWindow((int)WindowType.LoginMainWin);
            return;
        }
        new GameObject("GameCoreController").AddComponent<GameCoreController>();
        // The scene's camera: MainCamera reads the Camera beside it, Player mounts it on the hero.
        new GameObject("MainCamera", typeof(Camera), typeof(MainCamera));
        if (CurrentSceneName != SceneMapManager.MainCityScene)
        {
            // A battle scene holds its battle window: BattleManager.BattleStart sets it up before InitIndun opens it.
            WindowManager.LoadWindow((int)WindowType.GameBattleWin);
        }
        SceneMapManager.InitScene();
        // InitScene opens the main window only on some returns to the city.
        if (CurrentSceneName == SceneMapManager.MainCityScene && WindowManager.GetCurrentWindow() == 0)
        {
            WindowManager.OpenWindow((int)WindowType.MainNormalWin);
        }
    }
}
