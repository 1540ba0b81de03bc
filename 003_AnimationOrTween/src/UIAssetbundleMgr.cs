/*
 * Static cache that maps resource IDs to prefab locations and loads UI assets either from
 * Resources or from asset bundles under GlobalMacro.dataPath. Opened bundles are kept keyed by
 * their relative path. SetUIResourceInfo registers IDs, which the ID-based LoadAsset resolves into
 * the path-based overload. Bundles requested with isAutoUnload false go into an exception list
 * that UnloadAllAssets skips. That list is cleared after each bulk unload, so kept bundles are
 * unloaded by the next call unless they are marked again.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// UIassetbundel管理
/// </summary>
public static class UIAssetbundleMgr
{
    #region Member Variable
    /// <summary>
    /// bundle
    /// </summary>
    private static Dictionary<string, AssetBundle> UIAssets = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// 异常列表，不可自动加载
    /// </summary>
    private static List<string> ExceptionList = new List<string>();

    /// <summary>
    /// 资源信息
    /// </summary>
    private static Dictionary<int, PrefabInfo> ResourceInfo = new Dictionary<int, PrefabInfo>();
    #endregion Member Variable

    #region Public Methods
    /// <summary>
    /// 设置UI资源信息
    /// </summary>
    public static void SetUIResourceInfo(int resourceID, string path, string name, bool isInternal)
    {
        // The first registration wins; a later call with the same ID is ignored rather than
        // overwriting.
        if (!ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo info = new PrefabInfo(path, name, isInternal);
            ResourceInfo.Add(resourceID, info);
        }
    }

    /// <summary>
    /// 获取资源信息
    /// </summary>
    /// <param name="resourceID">资源ID</param>
    /// <param name="info">返回信息</param>
    public static bool GetUIResourceInfo(int resourceID, out PrefabInfo info)
    {
        if (ResourceInfo.ContainsKey(resourceID))
        {
            info = ResourceInfo[resourceID];
            return true;
        }
        // On a miss the out value is a freshly constructed PrefabInfo, so callers must check the
        // return value.
        info = new PrefabInfo();
        return false;
    }

    /// <summary>
    /// 创建assetbundle
    /// </summary>
    /// <param name="isAutoUnload">false为特殊，需要手动unload，diff加载会很多</param>
    public static AssetBundle CreateAssetbundle(string path,bool isAutoUnload)
    {
        AssetBundle asset = null;

        string file = GlobalMacro.dataPath + "/UI/Assetbundles/" + path;
        // A cached bundle is reused, so a path is not reopened while it stays in the dictionary.
        if (UIAssets.ContainsKey(path))
        {
            asset = UIAssets[path];
        }
        else
        {
            asset = AssetBundle.CreateFromFile(file);
            // A failed load is not cached; null is returned now and a later call retries the file.
            if (asset!=null)
            {
                UIAssets.Add(path, asset);
            }
        }
        // The path is marked even if the load failed; the Contains check keeps the list free of
        // duplicates.
        if (isAutoUnload == false && !ExceptionList.Contains(path))
        {
            ExceptionList.Add(path);
        }

        return asset;
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="resourceID">配置ID</param>
    /// <param name="type">资源类型</param>
    /// <param name="isAutoUnload">是否自动释放</param>
    public static Object LoadAsset(int resourceID, System.Type type, bool isAutoUnload)
    {
        // Unregistered IDs return null without touching any bundle.
        if (ResourceInfo.ContainsKey(resourceID) == true)
        {
            PrefabInfo info = ResourceInfo[resourceID];
			
            return LoadAsset(info.Path, info.Name, type, isAutoUnload, info.IsInternal);
        }

        return null;
    }

    /// <summary>
    /// 从路径，加载资源
    /// </summary>
    public static Object LoadAsset(string path, string name, System.Type type, bool isAutoUnload,bool isInternal)
    {
        // Internal resources bypass bundles, so isAutoUnload has no effect for them and nothing is
        // cached.
        if (isInternal == true)
        {
            /// 考虑到打包之后会自动把".preafab"转换为其他后缀格式，因此不考虑后缀
            string info = "UI/Prefabs/" + path.Remove(path.LastIndexOf('.'));
            Object obj = Resources.Load(info, type);
            if (obj != null)
                return obj;
            else
                return null;
        }
		
        // Same lookup-or-open-and-cache steps as CreateAssetbundle.
        AssetBundle asset = null;
        string file = GlobalMacro.dataPath + "/UI/Assetbundles/" + path;
        if (UIAssets.ContainsKey(path))
        {
            asset = UIAssets[path];
        }
        else
        {
            asset = AssetBundle.CreateFromFile(file);
            if (asset != null)
            {
                UIAssets.Add(path, asset);
            }
        }
		
        if (isAutoUnload == false && !ExceptionList.Contains(path))
        {
            ExceptionList.Add(path);
        }
        // A missing bundle or a name not found inside it both yield null.
        if (asset != null)
        {
            Object obj = asset.LoadAsset(name, type);
            if (obj != null)
                return obj;
            else
                return null;
        }
        return null;
    }

    /// <summary>
    /// 卸载(单个)
    /// </summary>
    public static void UnloadAsset(string path, bool isDestroy)
    {
        if (UIAssets.ContainsKey(path))
        {
            // With isDestroy true, AssetBundle.Unload also destroys objects already loaded from
            // the bundle; the path's exception-list entry is left in place.
            UIAssets[path].Unload(isDestroy);
            UIAssets.Remove(path);
        }
    }

    /// <summary>
    /// 卸载所有资源
    /// </summary>
    public static void UnloadAllAssets()
    {
        List<string> path = new List<string>();
        foreach (KeyValuePair<string, AssetBundle> pair in UIAssets)
        {
            bool isEx = false;
            // Linear scan of ExceptionList per bundle, equivalent to Contains.
            for (int i = 0; i < ExceptionList.Count; ++i)
            {
                if (pair.Key == ExceptionList[i])
                {
                    isEx = true;
                    break;
                }
            }
            if (isEx == false)
            {
                pair.Value.Unload(true);
                // Keys are collected and removed after the loop, because removing from a
                // Dictionary while enumerating it throws.
                path.Add(pair.Key);
            }
        }
        for (int i = 0; i < path.Count; ++i)
        {
            UIAssets.Remove(path[i]);
        }
        ExceptionList.Clear();
    }
    #endregion Public Methods
}
