/*
 * Pools tip popup objects built from one loaded prefab. Init creates ten hidden copies under a
 * container kept across scene loads, Pop hands out a free tip or instantiates one when none are
 * free and activates it, and Push takes it back. PropList holds free tips and PropListShow holds
 * those handed out, and tips move between them only through these calls. Init must run before
 * Push, since Push reparents returned tips to the container Init creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsManager
{
    /// <summary>
    /// Bundles a tip object with the TweenAlpha, TweenPosition and UILabel found on its root; each
    /// is null when that component isn't on the root.
    /// </summary>
    public class PropTipInfo
    {
        public GameObject CatObject = null;
        //位移对象
        public TweenPosition TweenPos = null;
        //透明度变化对象
        public TweenAlpha TwAlpha = null;
        //label
        public UILabel Label = null;
    }

    public static List<PropTipInfo> PropList = new List<PropTipInfo>();

    public static List<PropTipInfo> PropListShow = new List<PropTipInfo>();

    private static Transform PropTipPoolContainer;

    public static void Init()
    {
        InitTipProp();
    }

    /// <summary>
    /// Each call creates another container and ten more tips.
    /// </summary>
    public static void InitTipProp()
    {
        GameObject container = null;
        container = new GameObject("PropTipPoolContainer");
        GameObject.DontDestroyOnLoad(container);
        PropTipPoolContainer = container.transform;
        for (int i = 0; i < 10; i ++ )
        {
            //预加载十个tip对象
            GameObject pf = (GameObject)GameObject.Instantiate(ResourceMgr.LoadAsset(20021, typeof(GameObject), false) as GameObject);
         
            pf.transform.parent = PropTipPoolContainer;
            // Pooled tips start hidden at scale 0.01 and local position zero under the container.
            pf.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            pf.transform.localPosition = Vector3.zero;
            pf.SetActive(false);
            PropTipInfo ret = new PropTipInfo();
            ret.CatObject = pf;
            ret.TwAlpha = pf.transform.GetComponent<TweenAlpha>();
            ret.TweenPos = pf.transform.GetComponent<TweenPosition>();
            ret.Label = pf.transform.GetComponent<UILabel>();
            PropList.Add(ret);
        }        
    }

    public static PropTipInfo Pop()
    {
        PropTipInfo ret = null;
        // Takes the first free tip. When the pool is empty a new copy is made, which starts
        // without the container parent and without the 0.01 scale.
        if (PropList.Count > 0)
        {
            ret = PropList[0];
            PropList.Remove(ret);
        }
        else
        {
            GameObject pf = (GameObject)GameObject.Instantiate(ResourceMgr.LoadAsset(20021, typeof(GameObject), false) as GameObject);
            ret = new PropTipInfo();
            ret.CatObject = pf;
            ret.TwAlpha = pf.transform.GetComponent<TweenAlpha>();
            ret.TweenPos = pf.transform.GetComponent<TweenPosition>();
            ret.Label = pf.transform.GetComponent<UILabel>();
        }
        ret.CatObject.SetActive(true);
        PropListShow.Add(ret);
        return ret;
    }

    public static void Push(PropTipInfo info)
    {
        // Only tips handed out by Pop are accepted, so pushing a tip twice, or pushing an unknown
        // one, does nothing.
        if (PropListShow.Contains(info))
        {
            info.CatObject.transform.parent = PropTipPoolContainer;
            PropList.Add(info);
            PropListShow.Remove(info);
            info.CatObject.SetActive(false);
        }        
    }
}
