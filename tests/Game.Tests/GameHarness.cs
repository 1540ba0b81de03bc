using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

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

    /// <summary>Level progress in the save: chapters 1..section opened, at stage level; stars on each earlier stage of that chapter.</summary>
    public static void SeedProgress(int section, int level, int stars = 0)
    {
        var progress = new Cmd.AllLevelDat { curSection = section, curLevel = level };
        for (int i = 1; i <= section; i++) progress.sections.Add(new Cmd.SectionDat { sectionId = i });
        for (int i = 1; i < level && stars > 0; i++) progress.sections[section - 1].norLevels.Add(stars);
        XmlConvert<Cmd.AllLevelDat>.SaveData(progress, PlayerPrefID.AllLevelData);
    }

    /// <summary>Every new-player guide finished in the save.</summary>
    public static void SeedGuidesDone()
    {
        var guides = new Cmd.guideInfo();
        for (int i = 1; i < Enum.GetValues(typeof(GuideEnum)).Length; i++)
            guides.guideList.Add(new Cmd.guideItem { guideId = i, isFinish = true });
        XmlConvert<Cmd.guideInfo>.SaveData(guides, "PlayerGuideData");
    }

    /// <summary>The logo scene's Logo2Control, run to the login window.</summary>
    public static void StartLogo()
    {
        new GameObject("Logo").AddComponent<Logo2Control>();
        Engine.RunFor(1f);
    }

    /// <summary>Taps the login window's start button, then two seconds.</summary>
    public static void TapStartButton() => Tap("LoginMainWin(Clone)/StartBtn", 2f);

    public static GameObject Find(string path) => GameObject.Find("MainUIRoot(Clone)/" + path);

    /// <summary>A touch that must land on the UI object at path, then the given seconds.</summary>
    public static void Tap(string path, float seconds = 0.5f)
    {
        Assert.True(UICamera.Tap(Find(path)), path);
        Engine.RunFor(seconds);
    }

    public static string Label(string path) => Find(path).GetComponent<UILabel>().text;
    public static int Money(MoneyType t) => ItemDataManager.Instance.GetPlayerMoneyNum(t);
    public static int Saved(int itemId) =>
        XmlConvert<List<Cmd.ItemBase>>.GetData("PlayerCommonItemID").Find(i => i.ItemID == itemId)?.ItemCount ?? 0;
}
