using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One stage node on a chapter map: its stars, its locked or open look, and a click that shows the
/// start popup for its stage (startable only once the stage is open).
/// </summary>
public class LevelItem : MonoBehaviour
{
    protected List<UISprite> stars = new List<UISprite>();
    protected UISprite bgSprite;
    protected LevelTable levelTable;

    int starNum;
    bool isOpen;

    protected virtual void Awake()
    {
        UIEventListener.Get(gameObject).onClick += ItemClick;
    }

    public virtual void InitWindow()
    {
        setStarNum(0);
    }

    //解锁显示
    public virtual void showImg()
    {
        isOpen = true;
    }

    public void setTable(LevelTable lt)
    {
        levelTable = lt;
    }

    /// <summary>
    /// Lights the first num stars; a stage with stars has been cleared, so it is shown open.
    /// </summary>
    public void setStarNum(int num)
    {
        starNum = num;
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].gameObject.SetActive(i < num);
        }
        if (num > 0)
        {
            showImg();
        }
    }

    public int getStarNum()
    {
        return starNum;
    }

    void ItemClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        GetComponentInParent<LevelWindow>().ShowStartPop(levelTable, isOpen);
    }
}
