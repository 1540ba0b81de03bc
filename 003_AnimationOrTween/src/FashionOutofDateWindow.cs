using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Window 15: lists the rented outfits whose time ran out; args[0] holds their equipment ids.
/// </summary>
public class FashionOutofDateWindow : WindowBase
{
    public Transform Grid;
    /// <summary>
    /// Hidden child cloned into the grid for each outfit.
    /// </summary>
    public ItemWindow ItemTemplate;

    private List<GameObject> m_cells = new List<GameObject>();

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
        foreach (int id in (List<int>)args[0])
        {
            GameObject go = NGUITools.AddChild(Grid.gameObject, ItemTemplate.gameObject);
            go.SetActive(true);
            go.GetComponent<ItemWindow>().init(id, true, false);
            m_cells.Add(go);
        }
    }
}
