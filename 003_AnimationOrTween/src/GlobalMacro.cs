using UnityEngine;

/// <summary>
/// Screen figures taken at start-up, and the folder that holds external asset bundles.
/// </summary>
public static class GlobalMacro
{
    public static float screenDpi = 160f;
    public static float screenRatio;

    public static string dataPath
    {
        get { return Application.persistentDataPath; }
    }
}
