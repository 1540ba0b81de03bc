using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    [Fact]
    public void LevelProgressSurvivesASecondStart()
    {
        string dataDir = GameHarness.Start();
        GameHarness.LoadTables();
        LevelManager levels = Singleton<LevelManager>.Instance;
        levels.Init();
        levels.SaveNextLevel(levels.GetLevelById(5010101), 3);
        Application.Quit();

        GameHarness.Restart(dataDir);
        GameHarness.LoadTables();
        levels = Singleton<LevelManager>.Instance;
        levels.Init();

        Assert.Equal(2, levels.GetMaxLevel());
        Assert.Equal(new[] { 3 }, levels.GetSectionData()[0].norLevels);
    }

    [Fact]
    public void APickupTipGoesAfterOneSecondOfGameTime()
    {
        GameHarness.Start();
        PrefabPathInfo.InitPrefabPath();
        var view = (GameObject)ResourceMgr.LoadAsset((int)ResourceID.PropTip, typeof(GameObject), false);
        GameObject tip = (GameObject)Object.Instantiate(view, Vector3.zero, Quaternion.identity);
        tip.GetComponent<PropTipItem>().InitWindow();

        Engine.RunFor(0.9f);
        Assert.True(tip != null);
        Engine.RunFor(0.2f);
        Assert.True(tip == null);
    }
}
