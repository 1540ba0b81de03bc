using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// Starts the engine stand-in on the repo's Assets with the game's statics as at process start.
/// </summary>
static class GameHarness
{
    public static readonly string AssetsRoot = FindAssets();

    static string FindAssets()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, "Assets");
    }

    /// <summary>A fresh game on a new temp data dir, which it returns.</summary>
    public static string Start()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Restart(dataDir);
        return dataDir;
    }

    /// <summary>A fresh game on the data dir of an earlier one: a second start.</summary>
    public static void Restart(string dataDir)
    {
        Engine.Init(AssetsRoot, dataDir);
        foreach (Type t in typeof(GameMain).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
            if (!t.IsAbstract && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
                typeof(Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }

    // ConstructorInfo.Invoke skips a type initializer that has run; a direct call runs it again.
    static void Rerun(ConstructorInfo typeInitializer)
    {
        var method = new DynamicMethod("rerun", null, Type.EmptyTypes, typeInitializer.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, typeInitializer);
        il.Emit(OpCodes.Ret);
        method.Invoke(null, null);
    }

    /// <summary>Loads the shipped tables as GameMain does.</summary>
    public static void LoadTables()
    {
        TableAllLoad.LoadAllTableData();
        TableManager.Init();
    }

    /// <summary>The game's persistent root, started as the first scene starts it; runs its first frame.</summary>
    public static GameMain StartGameMain()
    {
        GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
        Engine.RunFrame();
        return main;
    }
}
