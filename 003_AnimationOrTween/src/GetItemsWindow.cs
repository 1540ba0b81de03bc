using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Window 13: lists the rewards just got. Args: the item cells, then optionally the icon cells, a
/// flag (unused) and a Callback that runs when the window closes.
/// </summary>
public class GetItemsWindow : WindowBase
{
    public Transform Grid;
    /// <summary>
    /// Hidden child cloned into the grid for each reward.
    /// </summary>
    public ItemWindow ItemTemplate;

    private List<GameObject> m_cells = new List<GameObject>();
    private Callback m_closeCb;

    protected override void Awake()
    {
        base.Awake();
        ItemTemplate.gameObject.SetActive(false);
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        foreach (GameObject go in m_cells)
        {
            Destroy(go);
        }
        m_cells.Clear();
        foreach (ItemCell cell in (List<ItemCell>)args[0])
        {
            AddCell().init(cell.ItemId, true, true, cell.Num);
        }
        if (args.Length > 1 && args[1] != null)
        {
            foreach (IconCell cell in (List<IconCell>)args[1])
            {
                ItemWindow iw = AddCell();
                iw.Icon.spriteName = cell.Sprite;
                if (cell.Atlas != null)
                {
                    iw.Icon.atlas = cell.Atlas;
                }
                iw.Frame.spriteName = CommonMethodMgr.GetItemFrameFromColor(cell.Color);
                iw.Name.text = cell.Text;
                iw.UpdateNum(cell.Num);
            }
        }
        m_closeCb = args.Length > 3 ? args[3] as Callback : null;
    }

    public override void OnClose()
    {
        base.OnClose();
        if (m_closeCb != null)
        {
            Callback cb = m_closeCb;
            m_closeCb = null;
            cb();
        }
    }

    private ItemWindow AddCell()
    {
        GameObject go = NGUITools.AddChild(Grid.gameObject, ItemTemplate.gameObject);
        go.SetActive(true);
        m_cells.Add(go);
        return go.GetComponent<ItemWindow>();
    }
}
