/*
 * A normal-level button that extends LevelItem with up to two connector dots and an icon. It
 * starts dark: InitWindow tints the background, and any boss icon, black. showImg, which LevelMap
 * calls when the level is reachable, turns the background, dots and icon white. Awake must run
 * before InitWindow, because it fills the star list and the sprite references those later calls
 * use.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelNormalItem : LevelItem
{
    List<UISprite> dians = new List<UISprite>();
    UISprite iconSprite;

    protected override void Awake()
    {
        base.Awake();
        // Children star_1 to star_3 are required; a missing one leaves star null and the
        // GetComponent call throws.
        for (int i = 1; i <= 3; i++)
        {
            Transform star = transform.Find("star_" + i.ToString());

            stars.Add(star.GetComponent<UISprite>());
        }

        bgSprite = transform.Find("Background").GetComponent<UISprite>();

        // Dots are optional: up to two are collected and missing ones are skipped.
        for (int i = 1; i <= 2; i++)
        {
            Transform dian = transform.Find("dian_" + i.ToString());
            if (dian != null)
            {
                dians.Add(dian.GetComponent<UISprite>());
            }
            
        }

        iconSprite = transform.Find("Background/Sprite").GetComponent<UISprite>();
    }

    public override void InitWindow()
    {
        base.InitWindow();

        // Only levels with a boss icon id swap the icon sprite. The icon is moved up and resized
        // to the atlas sprite's own width and height.
        if (!string.IsNullOrEmpty(levelTable.bossIconID))
        {
            iconSprite.transform.localPosition = new Vector3(1, 35, 0);
            iconSprite.spriteName = levelTable.bossIconID.ToString();

            int w = iconSprite.GetAtlasSprite().width;
            int h = iconSprite.GetAtlasSprite().height;

            iconSprite.SetDimensions(w, h);

            iconSprite.color = Color.black;
        }

        bgSprite.color = Color.black;
    }

    public override void showImg()
    {
        base.showImg();

        bgSprite.color = Color.white;

        foreach(UISprite spr in dians)
        {
            spr.color = Color.white;
        }

        iconSprite.color = Color.white;
    }

}
