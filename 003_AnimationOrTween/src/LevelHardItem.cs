using UnityEngine;

/// <summary>
/// Elite stage node: three star sprites on a background that is blacked out until the stage opens.
/// </summary>
public class LevelHardItem : LevelItem
{
    protected override void Awake()
    {
        base.Awake();
        for (int i = 1; i <= 3; i++)
        {
            stars.Add(transform.Find("star_" + i.ToString()).GetComponent<UISprite>());
        }
        bgSprite = transform.Find("Background").GetComponent<UISprite>();
    }

    public override void InitWindow()
    {
        base.InitWindow();
        bgSprite.color = Color.black;
    }

    public override void showImg()
    {
        base.showImg();
        bgSprite.color = Color.white;
    }
}
