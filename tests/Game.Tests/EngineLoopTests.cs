using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    [Fact]
    public void APickupTipGoesAfterOneSecondOfGameTime()
    {
        GameHarness.Start();
        PrefabPathInfo.InitPrefabPath();
        var view = (GameObject)ResourceMgr.LoadAsset((int)ResourceID.PropTip, typeof(GameObject), false);
        GameObject tip = (GameObject)Object.Instantiate(view, Vector3.zero, Quaternion.identity);
        tip.GetComponent<PropTipItem>().InitWindow();

        // 0.9 s and 1.1 s bracket the tip's one-second life. A destroyed GameObject compares equal
        // to null.
        Engine.RunFor(0.9f);
        Assert.True(tip != null);
        Engine.RunFor(0.2f);
        Assert.True(tip == null);
    }
}
