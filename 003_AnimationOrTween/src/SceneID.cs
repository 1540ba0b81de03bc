/// <summary>
/// Scene names for SceneSwitcher.
/// </summary>
public static class SceneID
{
    public const string SCENE_MENU = "Login";
}
