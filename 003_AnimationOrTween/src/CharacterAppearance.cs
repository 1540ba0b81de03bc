/*
 * Manages the visible parts of a character model. Each named part gets a mesh instance and its own
 * copy of a material. It is then bound either to one named bone or to the character's skeleton by
 * bone names, and it may carry effect objects. Replaced or removed parts and effects go into
 * static pools keyed by mesh or effect id. These pools are shared by every instance and parked
 * under one persistent container, so later requests reuse pooled objects before loading assets. An
 * instance without a host appearance forwards its part and effect changes to its linked copies,
 * which mirror it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterAppearance : MonoBehaviour
{
    public const string MainPartName = "main";

    private Transform m_root;
    private Transform m_characterRoot;
    /// <summary>
    /// Every transform under this object, including the object itself, gathered once in Awake. Bone
    /// lookups by name search this array in order and take the first match.
    /// </summary>
    private Transform[] m_characterBones;
    public const float FADE_TIME = 1.2f;
    /// <summary>
    /// State for one named part: the mesh and material ids it was built from, its instance, the
    /// loaded shared material and the per-renderer copy, where it hangs, and its effects. The same
    /// object moves between the pool and m_partInfo, so its fields survive recycling.
    /// </summary>
    public class PartInfo
    {
        public int MeshID;
        public int MatID;
        public GameObject Go;
        public Material SharedMat;
        public Material Mat;
        public Transform Root;
        public Transform Parent;
        public string BoneName;
        public Transform[] Bones;
        public int EffectID = 0;
        public ModelResTable ResInfo;
        public List<GameObject> Effects = new List<GameObject>();
        public PartInfo(int meshID, int matID, GameObject go, Material mat)
        {
            MeshID = meshID;
            MatID = matID;
            Go = go;
            SharedMat = mat;
        }
    }

    private CharacterAppearanceNotify m_host;
    /// <summary>
    /// Current parts keyed by part name. A name is present only while that part is built on this
    /// character.
    /// </summary>
    private Dictionary<string, PartInfo> m_partInfo = new Dictionary<string, PartInfo>();
    private int m_characterResID;
    /// <summary>
    /// Local offset and scale given to skinned parts when they are parented to the character root.
    /// </summary>
    private Vector3 m_partPosition = new Vector3(0, 1, 0);
    private Vector3 m_partScale = Vector3.one;
    

    // pool
    private static Dictionary<int, BetterList<PartInfo>> m_partPool = new Dictionary<int, BetterList<PartInfo>>();
    private static Dictionary<int, BetterList<GameObject>> m_GOPool = new Dictionary<int, BetterList<GameObject>>();
    private static Transform m_partPoolContainer = null;
    /// <summary>
    /// Takes a pooled part for this mesh id, preferring one last bound to the given root so its
    /// bone setup can be kept. If no entry matches, the loop ends with p at the last entry, and
    /// that entry is removed and returned instead. Null comes back only when the id has no list or
    /// the list is empty.
    /// </summary>
    public static PartInfo FindRolePart(int id, Transform root)
    {
        BetterList<PartInfo> rolePart = null;
        if (m_partPool.TryGetValue(id, out rolePart) && rolePart.size > 0)
        {
            PartInfo p = null;
            for (int i = 0, size = rolePart.size; i < size; ++i)
            {
                p = rolePart[i];
                if (p.Root == root)
                {
                    break;
                }
            }
            if (p != null)
            {
                rolePart.Remove(p);
            }
            return p;
        }
        return null;
    }

    /// <summary>
    /// Parks the part under the pool container, deactivates it and appends it to the list for its
    /// mesh id, creating the list on first use. Its effects are not touched here, so callers
    /// recycle them separately.
    /// </summary>
    public static void RecycleRolePart(int id, PartInfo info)
    {
        if (info != null)
        {
            if (m_partPoolContainer != null)
            {
                info.Go.transform.parent = m_partPoolContainer;
            }
            info.Go.SetActive(false);


            BetterList<PartInfo> rolePart = null;
            bool success = m_partPool.TryGetValue(id, out rolePart);
            if (success)
            {
                rolePart.Add(info);
            }
            else
            {
                rolePart = new BetterList<PartInfo>();
                rolePart.Add(info);
                m_partPool.Add(id, rolePart);
            }
        }
    }

    /// <summary>
    /// Hands out the first pooled object for the id, already reactivated. The caller must parent
    /// and position it.
    /// </summary>
    public static GameObject FindRolePartGO(int id)
    {
        BetterList<GameObject> rolePart = null;
        if (m_GOPool.TryGetValue(id, out rolePart) && rolePart.size > 0)
        {
            GameObject p = rolePart[0];
            rolePart.Remove(p);
            p.SetActive(true);
            return p;
        }
        return null;
    }
    /// <summary>
    /// Null objects are ignored, so callers can pass a part's Go even when it may be empty.
    /// </summary>
    public static void RecyclePartGO(int id, GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (m_partPoolContainer != null)
        {
            go.transform.parent = m_partPoolContainer;
        }
        go.SetActive(false);
        BetterList<GameObject> rolePart = null;
        if (m_GOPool.TryGetValue(id, out rolePart))
        {            
            rolePart.Add(go);
        }
        else
        {
            rolePart = new BetterList<GameObject>();
            rolePart.Add(go);
            m_GOPool.Add(id, rolePart);
        }
    }
    /// <summary>
    /// Destroys every pooled part together with its effects, then every pooled object, and empties
    /// both pools. Parts still held in the m_partInfo of live instances are not affected.
    /// </summary>
    public static void ClearAllPartAndGO()
    {
        foreach (KeyValuePair<int, BetterList<PartInfo>> partPoolPair in m_partPool)
        {
            BetterList<PartInfo> bList = partPoolPair.Value;
            PartInfo p = null;
            for (int i = 0, size = bList.size; i < size; ++i)
            {
                p = bList[i];
                if (p == null)
                {
                    continue;
                }
                if (p.Go != null)
                {
                    GameObject.Destroy(p.Go);
                }
                int j = 0;
                while (j < p.Effects.Count)
                {
                    if (p.Effects[j] != null)
                    {
                        GameObject.Destroy(p.Effects[j]);
                    }
                    ++j;
                }
            }
            bList.Clear();
        }
        m_partPool.Clear();

        foreach (KeyValuePair<int, BetterList<GameObject>> partPoolPair in m_GOPool)
        {
            BetterList<GameObject> bList = partPoolPair.Value;
            for (int i = 0, size = bList.size; i < size; ++i)
            {
                if (bList[i] != null)
                {
                    GameObject.Destroy(bList[i]);
                }
            }
            bList.Clear();
        }
        m_GOPool.Clear();
    }
    

    public bool InitDone
    {
        get { return m_inited; }
    }

    public Transform Root
    {
        get { return m_root; }
    }

    /// <summary>
    /// The container is created once and kept across scene loads, so pooled objects outlive the
    /// scenes of the characters that used them.
    /// </summary>
    private void Awake()
    {
        if (m_partPoolContainer == null)
        {
            GameObject container = null;
            container = new GameObject("PartPoolContainer");
            DontDestroyOnLoad(container);
            m_partPoolContainer = container.transform;
        }
        m_characterRoot = transform;
        m_characterBones = m_characterRoot.GetComponentsInChildren<Transform>();
    }

      /// <summary>
      /// Records the host and takes this object's parent as m_root, which AddPartEffect uses as the
      /// fallback parent for effects. Assumes a BoxCollider sits on this object.
      /// </summary>
      public void Init(CharacterAppearanceNotify host)
    {
        m_host = host;
        m_root = m_characterRoot.parent;

        BoxCollider col = this.GetComponent<BoxCollider>();
        col.enabled = true;
    }


    /// <summary>
    /// Order matters here. The method first gets an object (a pooled part, a pooled object or a
    /// fresh instance), then picks the material and applies a per-renderer copy. After that it
    /// binds bones, rebuilds effects, mirrors the change to linked copies and finally notifies the
    /// host. Each failure path removes the name from m_partInfo and unloads both ids.
    /// </summary>
    public void AddOrUpdatePart(string name, int meshID, int matID,
        string boneName = null, string effect = null, ModelResTable resInfo = null)
    {
        if (m_host != null && !m_host.CanShow(name))
        {
            return;
        }
        GameObject go = null;
        Material newMat = null;
        bool recyledPart = false;
        PartInfo p = null;
        if (m_partInfo.ContainsKey(name))
        {
            p = m_partInfo[name];
            // ResInfo is compared by reference, so an equal but distinct table row still rebuilds
            // the part.
            if (p.MeshID == meshID && p.MatID == matID && p.ResInfo == resInfo)
            {
                // 模型ID没改变，则不做处理
                return;
            }
            if (p.MeshID != meshID)
            {
                // 尝试从复用对象中获取

                // find from pool
                PartInfo poolPart = FindRolePart(meshID, m_characterRoot);
                if (poolPart != null)
                {
                    // The old part returns to the pool under its own mesh id before the pooled one
                    // takes its slot. The bone name carries over, so the part keeps the bone the
                    // old one used.
                    RecycleRolePart(p.MeshID, p);
                    poolPart.BoneName = p.BoneName;
                    p = poolPart;
                    m_partInfo[name] = p;

                    recyledPart = true;
                    go = poolPart.Go;
                }
                else
                {
                    go = FindRolePartGO(meshID);//复用go
                    if (go == null)
                    {
                        //如果不存在 加载
                        UnityEngine.Object asset = ResourceMgr.LoadAsset(meshID, RegularResType.CharacterMesh);
                        if (asset == null)
                        {
                            ResourceMgr.UnloadAsset(meshID);
                            return;
                        }
                        go = Instantiate(asset) as GameObject;
                    }
                    // Only the object is swapped here. p stays in m_partInfo with its material and
                    // effects, and recyledPart stays false, so bones are rebound below.
                    RecyclePartGO(p.MeshID, p.Go);//把GO放到缓存中
                    p.MeshID = meshID;
                    p.Go = go;
                    if (go != null)
                        DontDestroyOnLoad(go);
                }
            }
            else
            {
                // 模型ID没改变，则重用模型
                go = p.Go;
                recyledPart = true;
            }

            // 材质ID改变，则换个材质
            if (p.MatID != matID)
            {
                // unload
                ResourceMgr.UnloadAsset(p.MatID);

                // load

                Material mat = ResourceMgr.LoadAsset(matID, RegularResType.CharacterMaterial) as Material;
                newMat = mat;
                p.SharedMat = mat;
                p.MatID = matID;
            }
            else
            {
                newMat = p.SharedMat;
            }
            p.ResInfo = resInfo;
        }
        else
        {
            // find from pool
            PartInfo poolPart = FindRolePart(meshID, m_characterRoot);
            if (poolPart != null)
            {
                poolPart.BoneName = boneName;
                p = poolPart;
                m_partInfo.Add(name, p);
                recyledPart = true;
                go = p.Go;
            }
            else
            {
                // create new one
                UnityEngine.Object asset = ResourceMgr.LoadAsset(meshID, RegularResType.CharacterMesh);
                if (asset == null)
                {
                    ResourceMgr.UnloadAsset(meshID);
                }
                else
                {
                    go = Instantiate(asset) as GameObject;
                }
                if (go != null)
                    DontDestroyOnLoad(go);

                // A fresh part starts with material id 0, so the check below loads matID. If matID
                // is itself 0, nothing is loaded and the shared material stays null.
                p = new PartInfo(meshID, 0, go, newMat);
                m_partInfo.Add(name, p);
            }

            // 材质ID改变，则换个材质
            if (p.MatID != matID)
            {
                // unload
                ResourceMgr.UnloadAsset(p.MatID);
                // load
                Material mat = ResourceMgr.LoadAsset(matID, RegularResType.CharacterMaterial) as Material;
                newMat = mat;
                p.SharedMat = mat;
                p.MatID = matID;
            }
            else
            {
                newMat = p.SharedMat;
            }
            p.ResInfo = resInfo;
        }

        // Reached when the mesh asset could not be loaded or instantiated. The entry added above
        // is dropped again.
        if (go == null)
        {
            m_partInfo.Remove(name);
            ResourceMgr.UnloadAsset(matID);
            ResourceMgr.UnloadAsset(meshID);
            return;
        }

        // The object is detached and placed at a fixed world position before the bone setup below
        // re-parents it.
        go.transform.position = new Vector3(10000, 10000, 10000);
        go.transform.parent = null;

        go.SetActive(true);
        if (m_host != null)
        {
            go.layer = m_host.GetLayer();
        }


        // 设置材质
        SkinnedMeshRenderer smr = go.GetComponentInChildren<SkinnedMeshRenderer>();
        MeshRenderer meshRender = go.GetComponentInChildren<MeshRenderer>();
        // A part needs a skinned or plain mesh renderer. Without one, the object is destroyed
        // outright rather than pooled.
        if(smr == null && meshRender == null)
        {
            m_partInfo.Remove(name);
            UnityEngine.Object.Destroy(go);
            ResourceMgr.UnloadAsset(matID);
            ResourceMgr.UnloadAsset(meshID);
            return;
        }
        // Assigning renderer.material makes Unity create a per-renderer copy. The previous copy is
        // therefore destroyed first and the new one kept in p.Mat, while SharedMat stays the
        // loaded asset. When both renderer kinds exist, the skinned one is used.
        if (p.Mat != null)
        {
            DestroyImmediate(p.Mat);
        }
        if (smr != null)
        {
            smr.material = newMat;
            p.Mat = smr.material;
            smr.gameObject.layer = go.layer;
        }
        else if(meshRender != null)
        {
            meshRender.material = newMat;
            p.Mat = meshRender.material;
            meshRender.gameObject.layer = go.layer;
        }
        // The effect string is treated as a shader name for the new material copy.
        SetShaderEffect(effect, p.Mat, name, resInfo);

        // 设置新的骨骼信息
        if (!recyledPart || p.Root != m_characterRoot)
        {
            p.Root = m_characterRoot;

            // 记录和设置骨骼，名字相同视为同一骨骼，mesh会与骨骼绑定
            SmrBoneInfo sbi = go.GetComponent<SmrBoneInfo>();
            // Without SmrBoneInfo the part is rigid and hung on one named bone. A host that
            // forbids bone changes keeps the part's stored bone name when it has one; otherwise
            // the passed name is stored. With no bone name at all, the part is destroyed and
            // dropped. With SmrBoneInfo but no skinned renderer, no parenting happens in this
            // block.
            if(sbi == null)
            {
                p.Bones = go.GetComponentsInChildren<Transform>();

                if (m_host != null && !m_host.CanChangeBone() &&
                    !string.IsNullOrEmpty(p.BoneName))
                {
                    boneName = p.BoneName;
                }
                else
                {
                    p.BoneName = boneName;
                }


                if (!string.IsNullOrEmpty(boneName))
                {
                    // If no transform has that name, the object stays unparented at the position
                    // set above, and p.Parent records null.
                    for (int j = 0, count = m_characterBones.Length; j < count; ++j)
                    {
                        Transform t = m_characterBones[j];
                        if (t.name == boneName)
                        {
                            go.transform.parent = t;
                            go.transform.localPosition = Vector3.zero;
                            go.transform.localEulerAngles = Vector3.zero;
                            break;
                        }
                    }
                }
                else
                {
                    m_partInfo.Remove(name);
                    UnityEngine.Object.Destroy(go);
                    ResourceMgr.UnloadAsset(matID);
                    ResourceMgr.UnloadAsset(meshID);
                    return;
                }
            }
            else if(smr != null)
            {
                // The renderer's bones are rebuilt by looking up each stored name among the
                // character's transforms. Names with no match are skipped, so the array can be
                // shorter than the name list. For example, names A, B, C with only A and C found
                // gives bones A, C.
                List<Transform> boneList = new List<Transform>();
                string[] names = sbi.BoneInfo;  //设置骨骼
                for (int i = 0, count = names.Length; i < count; ++i)
                {
                    for (int j = 0, count2 = m_characterBones.Length; j < count2; ++j)
                    {
                        Transform t = m_characterBones[j];
                        if (t.name == names[i])
                        {
                            boneList.Add(t);
                            break;
                        }
                    }
                }
                smr.bones = boneList.ToArray();   //根据骨骼信息设置新实例的骨骼
                go.transform.parent = m_characterRoot;
                go.transform.localPosition = m_partPosition;
                go.transform.localEulerAngles = Vector3.zero;
            }
 
            go.transform.localScale = m_partScale;
            
            // p.Parent remembers the bone or root used, so a later reuse of this part on the same
            // character can hang it there again.
            p.Parent = go.transform.parent;
        }
        else
        {
            // 重用模型的骨骼变更：如果有配置变更mesh parent,则在旧模型的绑定骨架里找到该骨骼;
            // 如果没有配置，则挂到之前对应模型的bone上去
            if (m_host != null && m_host.CanChangeBone() && !string.IsNullOrEmpty(boneName))
            {
                // A reused part only needs re-parenting. Its local position, rotation and scale
                // are reset below regardless of which parent was chosen.
                p.BoneName = boneName;
                for (int j = 0, count = m_characterBones.Length; j < count; ++j)
                {
                    Transform t = m_characterBones[j];
                    if (t.name == boneName)
                    {
                        go.transform.parent = t;
                        break;
                    }
                }
            }
            else
            {
                go.transform.parent = p.Parent;
            }

            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = m_partScale;
        }

        // add effect
        for (int i = 0, count = p.Effects.Count; i < count; ++i)
        {
            // AddPartEffect names each effect object after its id, so int.Parse on the name
            // recovers the pool key.
            GameObject effectGo = p.Effects[i];
            RecyclePartGO(int.Parse(effectGo.name), effectGo);
        }
        // After clearing, the effects listed in the resource row are attached again. Entries with
        // an id of 0 or below are skipped.
        p.Effects.Clear();
        if (resInfo != null &&  resInfo.modelResEffect!= null)
        {
            for (int i = 0; i < resInfo.modelResEffect.Length; i++)
            {
                if (resInfo.modelResEffect[i].EffectId > 0)
                {
                    AddPartEffect(name, resInfo.modelResEffect[i].EffectId, resInfo.modelResEffect[i].Bind);
                }
            }
        }
        // Main and vice weapon parts get an extra refine effect on bone WpPt1. The table key is
        // the job id times 100 plus the equipped weapon's refine level; for example, job 3 at
        // refine 5 reads row 305.
        if (name == Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon])
        {
            int stageId = resInfo.JobId;
            Equipment equip = ItemDataManager.Instance.GetCharacterEquip(stageId, EquipmentPart.Weapon);
            if (equip != null)
            {
                WeaponrefineTable equipmentrefineTable = (WeaponrefineTable)(TableManager.GetTableData((int)TableID.WeaponrefineTableID, stageId * 100 + equip.RefineLevel));
                AddPartEffect(name, equipmentrefineTable.effect, "WpPt1");
            }
        }
        else if (name == Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon] + "_vice")
        {
            int stageId = resInfo.JobId;
            Equipment equip = ItemDataManager.Instance.GetCharacterEquip(stageId, EquipmentPart.Weapon);
            if (equip != null)
            {
                WeaponrefineTable equipmentrefineTable = (WeaponrefineTable)(TableManager.GetTableData((int)TableID.WeaponrefineTableID, stageId * 100 + equip.RefineLevel));
                AddPartEffect(name, equipmentrefineTable.effect, "WpPt1");
            }
        }
        // 备份模式，把当前替换portrait类部件
        if (m_isLinked == false)
        {
            // Only an unlinked instance forwards the change. Each copy runs the whole update
            // itself with the same arguments, including its own host checks.
            List<CharacterAppearance> copies = m_linkedAppearance;
            for (int i = 0, count = copies.Count; i < count; ++i)
            {
                CharacterAppearance copy = copies[i];
                if (copy != null && m_host != null && m_host.CanShow(name))
                {
                    copy.AddOrUpdatePart(name, meshID, matID, boneName, effect, resInfo);
                }
            }
        }
        if (m_host != null)
        {
            // The host is told last, after the object is placed and its effects are attached.
            m_host.FinishPartNotify(name, go, p);
        }
    }

    /// <summary>
    /// Only the active state changes. The part stays registered and bound; ShowPart below is the
    /// inverse.
    /// </summary>
    public void HidePart(string partName)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            if (p.Go.activeSelf)
            {
                p.Go.SetActive(false);
            }
        }
    }
    public void ShowPart(string partName)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            if (!p.Go.activeSelf)
            {
                p.Go.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The scale is applied only while the part's object is inactive. An active part is left as it
    /// is.
    /// </summary>
    public void ScalePart(string partName, Vector3 scale)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            if (!p.Go.activeSelf)
            {
                p.Go.transform.localScale = scale;
            }
        }
    }

    /// <summary>
    /// An empty bone name falls back to the resource row's ModelBinding. The name and current
    /// parent are stored even when no bone matches; in that case the object keeps its existing
    /// parent.
    /// </summary>
    public void MovePart(string partName, string boneName)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            if (string.IsNullOrEmpty(boneName) && p.ResInfo != null)
            {
                boneName = p.ResInfo.ModelBinding;
            }
            if(p.BoneName == boneName)
            {
                return;
            }

            for (int i = 0, count = m_characterBones.Length; i < count; ++i)
            {
                Transform t = m_characterBones[i];
                if (t.name == boneName)
                {
                    p.Go.transform.parent = t;
                    p.Go.transform.localPosition = Vector3.zero;
                    p.Go.transform.localEulerAngles = Vector3.zero;
                    break;
                }
            }
            p.BoneName = boneName;
            p.Parent = p.Go.transform.parent;
        }
    }

    /// <summary>
    /// The part goes back to the pool whole, its effects are pooled one by one, and the name leaves
    /// m_partInfo. Coroutines on this component are stopped, and linked copies remove the same
    /// part.
    /// </summary>
    public void RemovePart(string partName)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            if (p.Go != null)
            {
                RecycleRolePart(p.MeshID, p);
            }
            for (int i = 0, count = p.Effects.Count; i < count; ++i)
            {
                GameObject go = p.Effects[i];
                RecyclePartGO(int.Parse(go.name), go);
            }
            p.Effects.Clear();
            p.ResInfo = null;
            if (m_host != null)
            {
                m_host.RemovePartNotify(partName);
            }

            m_partInfo.Remove(partName);
        }
        StopAllCoroutines();

        if (m_isLinked == false)
        {
            List<CharacterAppearance> copies = m_linkedAppearance;
            for (int i = 0, count = copies.Count; i < count; ++i)
            {
                CharacterAppearance copy = copies[i];
                if (copy != null)
                {
                    copy.RemovePart(partName);
                }
            }
        }

        if (m_host != null)
        {
            m_host.RemovePartNotify(this.name);
        }
    }
   
    /// <summary>
    /// Applies the same recycling as RemovePart to every part, but without notifying the host.
    /// </summary>
    public void RemoveAllParts()
    {
        foreach (KeyValuePair<string, PartInfo> pair in m_partInfo)
        {
            PartInfo p = pair.Value;
            if (p.Go != null)
            {
                RecycleRolePart(p.MeshID, p);
            }
            for (int i = 0, count = p.Effects.Count; i < count; ++i)
            {
                GameObject go = p.Effects[i];
                RecyclePartGO(int.Parse(go.name), go);
            }
            p.Effects.Clear();
            p.ResInfo = null;
        }
        StopAllCoroutines();
        m_partInfo.Clear();

        if (m_isLinked == false)
        {
            List<CharacterAppearance> copies = m_linkedAppearance;
            for (int i = 0, count = copies.Count; i < count; ++i)
            {
                CharacterAppearance copy = copies[i];
                if (copy != null)
                {
                    copy.RemoveAllParts();
                }
            }
        }
    }

    /// <summary>
    /// Detaches every copy first. Each copy's HostAppearance setter calls UnLinkAppearance on this
    /// instance, which edits m_linkedAppearance, so a snapshot array is iterated instead of the
    /// live list. Parts are then pooled and timers targeting this object stopped.
    /// </summary>
    public void Destruct()
    {
        CharacterAppearance[] copies = m_linkedAppearance.ToArray();
        for (int i = 0, count = copies.Length; i < count; ++i)
        {
            CharacterAppearance copy = copies[i];
            if (copy != null)
            {
                copy.HostAppearance = null;
            }
        }
        m_linkedAppearance.Clear();

        RemoveAllParts();
        HostAppearance = null;
        TimerManager.StopAllTimerByTarget(this);
    }
    public bool HasPart(string name)
    {
        return m_partInfo.ContainsKey(name);
    }

    /// <summary>
    /// Uses a pooled object for the id, otherwise a loaded instance. On parts whose name contains
    /// weapon, the effect goes on the matching bone among the part's own transforms, or the
    /// character's when the part has none. Position, rotation and scale come from the effect config
    /// row, and that bone's local rotation is reset to zero. Other parts take the effect at the
    /// part's origin. With no matching bone, the effect goes under m_root.
    /// </summary>
    public void AddPartEffect(string partName, int id, string boneName)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            GameObject go = FindRolePartGO(id);//复用go
            if (go == null)
            {
                //如果不存在 加载
                UnityEngine.Object asset = ResourceMgr.LoadAsset(id, RegularResType.Effect);
                if (asset == null)
                {
                    ResourceMgr.UnloadAsset(id);
                    return;
                }
                go = Instantiate(asset) as GameObject;
            }
            
            if(go == null)
            {
                ResourceMgr.UnloadAsset(id);
                return;
            }
            // The name holds the id, so removal and recycling can find the pool key.
            go.name = id.ToString();
            bool setVal = false;
            if (partName.Contains("weapon"))
            {
                Transform[] bones = p.Bones;
                if (bones == null || bones.Length <= 0)
                {
                    bones = m_characterBones;
                }
                for (int i = 0, count = bones.Length; i < count; ++i)
                {
                    if (boneName == bones[i].name)
                    {
                        EffectconfigTable effectConfig = (EffectconfigTable)(TableManager.GetTableData((int)TableID.EffectconfigTableID, id));
                        bones[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                        go.transform.parent = bones[i];
                        go.transform.localPosition = new Vector3(effectConfig.xPosition,effectConfig.yPosition,effectConfig.zPosition);
                        go.transform.localEulerAngles = new Vector3(effectConfig.xRotation,effectConfig.yRotation,effectConfig.zRotation);
                        go.transform.localScale = new Vector3(effectConfig.xScale, effectConfig.yScale, effectConfig.zScale);
                        setVal = true;
                        break;
                    }
                }
            }
            else
            {
                setVal = true;
                go.transform.parent = p.Go.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
            if (!setVal)
            {
                go.transform.parent = m_root;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
            p.Effects.Add(go);

            if (m_isLinked == false)
            {
                List<CharacterAppearance> copies = m_linkedAppearance;
                for (int i = 0, count = copies.Count; i < count; ++i)
                {
                    CharacterAppearance copy = copies[i];
                    if (copy != null)
                    {
                        copy.AddPartEffect(partName, id, boneName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the first effect with this id is removed, and the loop stops right after the list
    /// changes.
    /// </summary>
    public void RemovePartEffect(string partName, int id)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            // 如果特效存在，则销毁
            for (int i = 0, count = p.Effects.Count; i < count; ++i)
            {
                GameObject go = p.Effects[i];
                if (go.name == id.ToString())
                {
                    RecyclePartGO(id, go);
                    p.Effects.Remove(go);
                    break;
                }
            }

            if (m_isLinked == false)
            {
                List<CharacterAppearance> copies = m_linkedAppearance;
                for (int i = 0, count = copies.Count; i < count; ++i)
                {
                    CharacterAppearance copy = copies[i];
                    if (copy != null)
                    {
                        copy.RemovePartEffect(partName, id);
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// True on a copy that mirrors a host. A copy never forwards changes and never accepts copies
    /// of its own.
    /// </summary>
    private bool m_isLinked = false;

    private bool m_inited = false;

    private CharacterAppearance m_hostAppearance;
    /// <summary>
    /// Setting a host leaves the old host's list, clears this instance's parts, rebuilds them from
    /// the new host through CloneTo, then joins the new host's list. m_isLinked is set before
    /// CloneTo, so the rebuilt parts are not forwarded. Setting null only clears the flag and
    /// leaves the parts in place.
    /// </summary>
    public CharacterAppearance HostAppearance
    {
        get { return m_hostAppearance; }
        set
        {
            if (value != m_hostAppearance)
            {
                if (m_hostAppearance != null)
                {
                    m_hostAppearance.UnLinkAppearance(this);
                }
                m_hostAppearance = value;
                if (value != null)
                {
                    m_isLinked = true;
                    
                    RemoveAllParts();
                    m_hostAppearance.CloneTo(this);
                    m_hostAppearance.LinkAppearance(this);
                }
                else
                {
                    m_isLinked = false;
                }
            }
        }
    }

    private List<CharacterAppearance> m_linkedAppearance = new List<CharacterAppearance>();
    /// <summary>
    /// Ignored on a linked instance, for null, and for a copy already listed, so each copy appears
    /// at most once.
    /// </summary>
    private void LinkAppearance(CharacterAppearance appearance)
    {
        if (m_isLinked == false && appearance != null && !m_linkedAppearance.Contains(appearance))
        {
            m_linkedAppearance.Add(appearance);
        }
    }
    private void UnLinkAppearance(CharacterAppearance appearance)
    {
        if (m_isLinked == false && m_linkedAppearance.Contains(appearance))
        {
            m_linkedAppearance.Remove(appearance);
        }
    }

    /// <summary>
    /// Replays every part into the target through AddOrUpdatePart, so the target loads or pools its
    /// own objects and materials. The effect string passed is the part's EffectID as text.
    /// </summary>
    public void CloneTo(CharacterAppearance appearance)
    {
        if (appearance == null)
        {
            return;
        }
        foreach (KeyValuePair<string, PartInfo> pair in m_partInfo)
        {
            PartInfo p = pair.Value;
            appearance.AddOrUpdatePart(pair.Key, p.MeshID, p.MatID, p.BoneName,
					p.EffectID.ToString(), p.ResInfo);
        }
    }

    /// <summary>
    /// The host may rewrite the effect string first. The result is used as a shader name and looked
    /// up only when it differs from the current one. A null material leaves nothing to change.
    /// </summary>
    public void SetShaderEffect(string effect, Material mat, string partName, ModelResTable resInfo)
    {
        if (m_host != null) effect = m_host.ProcessShaderEffect(effect);
        if (mat == null)
        {
            return;
        }
        string cur = mat.shader.name;
        string targetShader = effect;
        if (targetShader != cur)
        {
            mat.shader = Shader.Find(targetShader);
        }
    }

    /// <summary>
    /// Swaps the shader of the part's material copy and resets its _Alpha to 1. SetShaderVale below
    /// sets _Alpha alone.
    /// </summary>
    public void SetShaderPart(string partName, string shaderName)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            p.Mat.shader = Shader.Find(shaderName);
            p.Mat.SetFloat("_Alpha", 1.0f);
        }
    }
    public void SetShaderVale(string partName, float num)
    {
        PartInfo p = null;
        if (m_partInfo.TryGetValue(partName, out p))
        {
            p.Mat.SetFloat("_Alpha", num);
        }
    }

}
