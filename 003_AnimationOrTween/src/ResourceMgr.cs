/*
 * Loads game assets by numeric id or path, either from the built-in Resources folder or from asset
 * bundle files under a data directory, and serves skill, bullet and shift-clip configuration
 * records. Ids map to path, name and origin through entries added by SetResourceInfo; typed ids
 * without an entry get a folder path built from their category. Bundles loaded from disk are
 * cached by path with a reference count that UnloadAsset lowers and that decides when the bundle
 * is unloaded. Init must run before LoadConfigData returns anything, because it creates and fills
 * the config tables.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where one asset lives: the bundle or folder path, the asset name inside it, and whether it comes
/// from Resources (internal) or from a bundle file.
/// </summary>
public struct PrefabInfo
{
    private string m_path;
    private string m_name;
    private bool m_isInternal;

    public PrefabInfo(string path, string name, bool isInternal)
    {
        this.m_path = path;
        this.m_name = name;
        this.m_isInternal = isInternal;
    }

    public string Path
    {
        get { return m_path; }
    }

    public string Name
    {
        get { return m_name; }
    }

    public bool IsInternal
    {
        get { return m_isInternal; }
    }
}

public static class ResourceMgr
{
    /// <summary>
    /// Open bundles keyed by their relative path. Entries with a count of zero came only from
    /// auto-unload loads and are removed by UnloadAllAssets.
    /// </summary>
    private static Dictionary<string, AssetbundleInfo> AssetList = new Dictionary<string, AssetbundleInfo>();
    /// <summary>
    /// Id registry filled by SetResourceInfo; an entry here overrides the category path in the
    /// typed load methods.
    /// </summary>
    private static Dictionary<int, PrefabInfo> ResourceInfo = new Dictionary<int, PrefabInfo>();
    private static Dictionary<int, ShiftBaseAnim> ShiftAnimInfo = new Dictionary<int, ShiftBaseAnim>();

    /// <summary>
    /// One table per config kind, each holding records loaded from Resources (internal) and a
    /// second table (external) that takes precedence on lookup.
    /// </summary>
    private static Dictionary<ConfigResType, ConfigData> m_configData =
        new Dictionary<ConfigResType, ConfigData>();
    #region public interface

    /// <summary>
    /// The first registration for an id wins; later calls with the same id are ignored silently.
    /// </summary>
    public static void SetResourceInfo(int resourceID, string path, string name, bool isInternal)
    {
        if (!ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo prefabInfo = new PrefabInfo(path, name, isInternal);
            ResourceInfo.Add(resourceID, prefabInfo);
        }
    }

    /// <summary>
    /// On a miss, info is a default struct whose strings are null.
    /// </summary>
    public static bool GetResourceInfo(int resourceID, out PrefabInfo info)
    {
        if (ResourceInfo.ContainsKey(resourceID))
        {
            info = ResourceInfo[resourceID];
            return true;
        }
        info = new PrefabInfo();
        return false;
    }

    /// <summary>
    /// Can be called again: existing tables are emptied rather than replaced, so references to them
    /// stay valid. Both tables are emptied, but only InternalData is refilled here.
    /// </summary>
    public static void Init()
    {
        ConfigData skillCfg = null;
        if (m_configData.ContainsKey(ConfigResType.Skill))
        {
            skillCfg = m_configData[ConfigResType.Skill];
            skillCfg.InternalData.Clear();
            skillCfg.ExternalData.Clear();
        }
        else
        {
            skillCfg = new ConfigData("Skill");
            m_configData.Add(ConfigResType.Skill, skillCfg);
        }

        ConfigData bulletCfg = null;
        if (m_configData.ContainsKey(ConfigResType.Bullet))
        {
            bulletCfg = m_configData[ConfigResType.Bullet];
            bulletCfg.InternalData.Clear();
            bulletCfg.ExternalData.Clear();
        }
        else
        {
            bulletCfg = new ConfigData("Bullet");
            m_configData.Add(ConfigResType.Bullet, bulletCfg);
        }

        ConfigData shiftClipCfg = null;
        if (m_configData.ContainsKey(ConfigResType.ShiftClip))
        {
            shiftClipCfg = m_configData[ConfigResType.ShiftClip];
            shiftClipCfg.InternalData.Clear();
            shiftClipCfg.ExternalData.Clear();
        }
        else
        {
            shiftClipCfg = new ConfigData("ShiftClip");
            m_configData.Add(ConfigResType.ShiftClip, shiftClipCfg);
        }

        SkillDataFile dataFile = Resources.Load("Skill/Skill") as SkillDataFile;
        if (dataFile == null)
        {
        }
        else
        {
            if (null != dataFile.SkillIDs)
            {
                // IDs and attribute lists are parallel lists: entry i of SkillIDs pairs with entry
                // i of SkillAttrs. Dictionary.Add throws on a repeated id.
                for (int i = 0, max = dataFile.SkillIDs.Count; i < max; i++)
                {
                    skillCfg.InternalData.Add(dataFile.SkillIDs[i], dataFile.SkillAttrs[i]);
                }
            }
            if (null != dataFile.BulletIDs)
            {
                for (int i = 0, max = dataFile.BulletIDs.Count; i < max; i++)
                {
                    bulletCfg.InternalData.Add(dataFile.BulletIDs[i], dataFile.BulletAttrs[i]);
                }
            }
        }

        ShiftAnimDataFile animDatafile = Resources.Load("ShiftClipData/ShiftClip") as ShiftAnimDataFile;
        if (animDatafile == null)
        {
        }
        else
        {
            if (animDatafile.ShiftBaseAnimID != null)
            {
                // Same index pairing as above, between animation ids and animation records.
                for (int i = 0, max = animDatafile.ShiftBaseAnimID.Count; i < max; i++)
                {
                    shiftClipCfg.InternalData.Add(animDatafile.ShiftBaseAnimID[i],
                        animDatafile.ShiftBaseAnimList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Uses the registered path, name and origin for the id; an unregistered id logs a warning and
    /// yields null.
    /// </summary>
    public static UnityEngine.Object LoadAsset(int resourceID, System.Type type, bool isAutoUnload = false)
    {
        if (ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo info = ResourceInfo[resourceID];
            return LoadAsset(info.Path, info.Name, type, isAutoUnload, info.IsInternal);
        }
        else
        {
            Debug.LogWarning("No such resource id registered, ID = " + resourceID);
        }
        return null;
    }

    /// <summary>
    /// Either the returned request or asset can be null depending on origin; see the path-based
    /// overload.
    /// </summary>
    public static AssetBundleRequest AsyncLoadAsset(int resourceID, System.Type type,
        bool isAutoUnload, out UnityEngine.Object asset)
    {
        if (ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo info = ResourceInfo[resourceID];
            return AsyncLoadAsset(info.Path, info.Name, type, isAutoUnload, info.IsInternal, out asset);
        }
        else
        {
            Debug.LogWarning("No such resource id registered, ID = " + resourceID);
            asset = null;
        }
        return null;
    }

    /// <summary>
    /// Builds the default path as category folder plus id plus extension. For example, id 12 as
    /// Texture gives "Textures/12.data" with type Texture, and as Sound gives "Sound/12.mp3" with
    /// type AudioClip.
    /// </summary>
    private static void RegularResInfo(int resourceID, RegularResType type, out string path, out System.Type objType)
    {
        path = string.Empty;
        objType = typeof(GameObject); // Be sure GameObject has the highest priority if not set path correctly
        switch (type)
        {
            case RegularResType.CharacterMesh:
                path = "Characters/Meshs/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            case RegularResType.CharacterMaterial:
                path = "Characters/Materials/" + resourceID + ".data";
                objType = typeof(Material);
                break;
            case RegularResType.CharacterBase:
                path = "Characters/Base/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            case RegularResType.BulletPrefab:
                path = "Bullet/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            case RegularResType.Effect:
                path = "Effect/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            // MapInfo and Route set no type, so they keep the GameObject default assigned above.
            case RegularResType.MapInfo:
                path = "Map/" + resourceID + ".data";
                break;
            case RegularResType.Partal:
                path = "Portal/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            case RegularResType.SceneObjects:
                path = "ScenesObjects/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            case RegularResType.Texture:
                path = "Textures/" + resourceID + ".data";
                objType = typeof(Texture);
                break;
            case RegularResType.OtherPrefab:
                path = "OtherPrefabs/" + resourceID + ".data";
                objType = typeof(GameObject);
                break;
            case RegularResType.Sound:
                path = "Sound/" + resourceID + ".mp3";
                objType = typeof(AudioClip);
                break;
            case RegularResType.Route:
                path = "Route/" + resourceID + ".data";
                break;
            // Unlisted categories leave path empty.
            default:

                break;
        }
    }

    public static AssetBundleRequest AsyncLoadAsset(int resourceID, RegularResType type, bool isAutoUnload, bool isInternal, out UnityEngine.Object asset)
    {
        string path = string.Empty;
        System.Type objType = typeof(GameObject);
        // objType comes from the category even when a registered entry supplies the path, so the
        // registry cannot change the loaded type.
        RegularResInfo(resourceID, type, out path, out objType);

        if (ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo info = ResourceInfo[resourceID];
            return AsyncLoadAsset(info.Path, info.Name, objType, isAutoUnload, info.IsInternal, out asset);
        }
        return AsyncLoadAsset(path, resourceID.ToString(), objType, isAutoUnload, isInternal, out asset);
    }

    /// <summary>
    /// Without a registered entry the asset name is the id text. With id 12 as BulletPrefab and
    /// internal set, the path "Bullet/12.data" becomes the Resources name "Bullet/12".
    /// </summary>
    public static UnityEngine.Object LoadAsset(int resourceID, RegularResType type, bool isAutoUnload = false, bool isInternal = true)
    {
        string path = string.Empty;
        System.Type objType = typeof(GameObject);
        RegularResInfo(resourceID, type, out path, out objType);

        if (ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo info = ResourceInfo[resourceID];
            return LoadAsset(info.Path, info.Name, objType, isAutoUnload, info.IsInternal);
        }
        return LoadAsset(path, resourceID.ToString(), objType, isAutoUnload, isInternal);
    }

    /// <summary>
    /// The asset name passed on is empty, so the path alone picks what is loaded.
    /// </summary>
    public static UnityEngine.Object LoadAudioClipAsset(string path, bool isAutoUnload, bool isInternal)
    {
        System.Type objType = typeof(AudioClip);
        path += ".data";
        return LoadAsset(path, string.Empty, objType, isAutoUnload, isInternal);
    }

    /// <summary>
    /// Returns null when Init has not created the table for this kind, or when neither table holds
    /// the id. External records are checked before internal ones.
    /// </summary>
    public static ConfigBase LoadConfigData(ConfigResType type, int id)
    {
        ConfigBase config = null;
        ConfigData configData = null;
        m_configData.TryGetValue(type, out configData);
        if (null == configData)
        {
            return null;
        }

        if(configData.ExternalData.Count > 0 && configData.ExternalData.TryGetValue(id, out config))
        {
            return config;
        }

        if(configData.InternalData.Count > 0 && configData.InternalData.TryGetValue(id, out config))
        {
            return config;
        }
        return null;
    }
    #endregion

    #region private interface

    /// <summary>
    /// Internal loads bypass the bundle cache and its reference counts entirely.
    /// </summary>
    public static UnityEngine.Object LoadAsset(string path, string name, System.Type type, bool isAutoUnload, bool isInternal)
    {
        if (isInternal)
        {
            // Keeps the folder part of the path up to and including the last '/' and appends name.
            // A path with no '/' gives -1 + 1 = 0, so only name is used.
            string fullName = path.Remove(path.LastIndexOf('/') + 1) + name;
            return Resources.Load(fullName, type);
        }

        AssetBundle bundle = null;
        string fullPath = GlobalMacro.dataPath + "/Assetbundles/" + path;
        // A cached bundle is reused, so a second load from the same path does not open the file
        // again.
        if (AssetList.ContainsKey(path))
        {
            AssetbundleInfo info = AssetList[path];
            bundle = info.Bundle;
            // Auto-unload loads leave the count unchanged, so UnloadAllAssets may drop the bundle.
            if(!isAutoUnload)
            {
                ++info.RefCount;
                // AssetbundleInfo is a struct, so the changed count must be written back into the
                // dictionary or it is lost.
                AssetList[path] = info;
            }
        }
        else
        {
            // A bundle that fails to open is not cached, so the next call retries the file.
            bundle = AssetBundle.CreateFromFile(fullPath);
            if (bundle != null)
            {
                AssetbundleInfo assetbundleInfo = new AssetbundleInfo(bundle);
                if(!isAutoUnload)
                {
                    assetbundleInfo.RefCount = 1;
                }
                AssetList.Add(path, assetbundleInfo);
            }
        }

        if (bundle != null)
        {
            return bundle.LoadAsset(name, type);
        }
        return null;
    }

    /// <summary>
    /// Internal loads run synchronously and return a null request with asset set; bundle loads
    /// return a request and leave asset null. Callers have to check both.
    /// </summary>
    public static AssetBundleRequest AsyncLoadAsset(string path, string name, System.Type type, bool isAutoUnload, bool isInternal, out UnityEngine.Object asset)
    {
        if (isInternal)
        {
            string fullName = path.Remove(path.LastIndexOf('/') + 1) + name;
            asset = Resources.Load(fullName, type);
            return null;
        }

        // Everything after this point mirrors the synchronous LoadAsset bookkeeping; only the
        // final load call differs.
        asset = null;
        AssetBundle bundle = null;
        string fullPath = GlobalMacro.dataPath + "/Assetbundles/" + path;
        if (AssetList.ContainsKey(path))
        {
            AssetbundleInfo info = AssetList[path];
            bundle = info.Bundle;
            if (!isAutoUnload)
            {
                ++info.RefCount;
                AssetList[path] = info;
            }
        }
        else
        {
            bundle = AssetBundle.CreateFromFile(fullPath);
            if (bundle != null)
            {
                AssetbundleInfo assetbundleInfo = new AssetbundleInfo(bundle);
                if (!isAutoUnload)
                {
                    assetbundleInfo.RefCount = 1;
                }
                AssetList.Add(path, assetbundleInfo);
            }
        }

        if (bundle != null)
        {
            return bundle.LoadAssetAsync(name, type);
        }
        return null;
    }

    /// <summary>
    /// Resources assets are skipped because they hold no bundle count. External bundles are
    /// unloaded together with their loaded objects.
    /// </summary>
    public static void UnloadAsset(int resourceID)
    {
        if (ResourceInfo.ContainsKey(resourceID))
        {
            PrefabInfo info = ResourceInfo[resourceID];
            if (!info.IsInternal)
            {
                UnloadAsset(info.Path, true);
            }
        }
    }

    /// <summary>
    /// isDestroy is passed to AssetBundle.Unload, so true also destroys objects already loaded from
    /// the bundle.
    /// </summary>
    public static void UnloadAsset(string path, bool isDestroy)
    {
        if (AssetList.ContainsKey(path))
        {
            AssetbundleInfo info = AssetList[path];
            // A bundle loaded only with auto-unload has count 0, so one call takes it to -1 and
            // unloads it.
            --info.RefCount;
            if (info.RefCount <= 0)
            {
                info.Bundle.Unload(isDestroy);
                AssetList.Remove(path);
            }
            else
            {
                AssetList[path] = info;
            }
        }
    }

    /// <summary>
    /// Only bundles with no counted users are unloaded; counted ones stay until UnloadAsset brings
    /// them to zero.
    /// </summary>
    public static void UnloadAllAssets()
    {
        // Keys are gathered first because removing from a Dictionary while enumerating it throws.
        List<string> emptyItems = new List<string>();
        foreach (KeyValuePair<string, AssetbundleInfo> kvp in AssetList)
        {
            if (kvp.Value.RefCount <= 0)
            {
                kvp.Value.Bundle.Unload(true);
                emptyItems.Add(kvp.Key);
            }
        }

        for (int i = 0; i < emptyItems.Count; ++i)
        {
            AssetList.Remove(emptyItems[i]);
        }
    }

    #endregion

    /// <summary>
    /// A value type, so each read from AssetList is a copy that has to be stored back after it
    /// changes.
    /// </summary>
    struct AssetbundleInfo
    {
        public AssetBundle Bundle;
        public int RefCount;

        public AssetbundleInfo(AssetBundle bundle)
        {
            this.Bundle = bundle;
            this.RefCount = 0;
        }
    }

    /// <summary>
    /// Holds the records of one config kind, split by origin. Name is the label passed in by Init.
    /// </summary>
    class ConfigData
    {
        public string Name;
        public Dictionary<int, ConfigBase> InternalData = new Dictionary<int, ConfigBase>();
        public Dictionary<int, ConfigBase> ExternalData = new Dictionary<int, ConfigBase>();

        public ConfigData(string name)
        {
            Name = name;
        }
    }
}
