/*
 * Builds a displayable equipment model from a model table row. It loads and instantiates the mesh
 * prefab, applies the material, attaches a bone effect, swaps the shader and records the bounds.
 * CreateEquipmentShow has to run first because it fills m_bones, which AddPartEffect searches. The
 * mesh, material and effect IDs are kept on the component so that OnDestroy can unload them.
 * Enabling the object loops the idle clip, and disabling it stops the animation.
 */
using UnityEngine;
public class EquipmentShow : MonoBehaviour
{
    [System.NonSerialized, HideInInspector]
    public int MeshID;
    [System.NonSerialized, HideInInspector]
    public int MatID;
    [System.NonSerialized, HideInInspector]
    public Vector3 EquipSize;
    [System.NonSerialized, HideInInspector]
    public Vector3 EquipCenter;
    /// <summary>
    /// Holds every Transform under the root, the root included, captured once at creation. Bone
    /// names are matched against this array.
    /// </summary>
    Transform[] m_bones;
    /// <summary>
    /// Only one effect is held at a time. Each AddPartEffect call destroys the previous effect and
    /// unloads its ID, so with several table entries only the last one survives.
    /// </summary>
    GameObject m_effectGo = null;
    int m_effectID = 0;
    public static GameObject CreateEquipmentShow(int resID)
    {
        ModelResTable modelResTable = TableManager.GetTableData((int)TableID.ModelResTableID, resID) as ModelResTable;
        if (modelResTable == null)
        {
            return null;
        }
        int meshID = modelResTable.ModelId;
        int matID = modelResTable.TextureId;

        // If the load returns null, the mesh ID is still unloaded before null is returned.
        Object meshObj = ResourceMgr.LoadAsset(meshID, RegularResType.CharacterMesh, false, true);
        GameObject go = null;
        if (meshObj != null)
        {
            go = Instantiate(meshObj) as GameObject;
        }
        else
        {
            ResourceMgr.UnloadAsset(meshID);
            return null;
        }

        SkinnedMeshRenderer smr = go.GetComponentInChildren<SkinnedMeshRenderer>();
        MeshRenderer mr = go.GetComponentInChildren<MeshRenderer>();
        Material mat = ResourceMgr.LoadAsset(matID, RegularResType.CharacterMaterial, false, true) as Material;
        // A SkinnedMeshRenderer in the children takes precedence over a MeshRenderer.
        if( smr != null )
            smr.material = mat;
        else if(mr != null)
        {
            mr.material = mat;
        }
        

        EquipmentShow show = go.AddComponent<EquipmentShow>();
        // This must be filled before the effect loop below, because AddPartEffect reads it.
        show.m_bones = go.GetComponentsInChildren<Transform>();
        if (modelResTable != null && modelResTable.modelResEffect != null)
        {
            for (int i = 0; i < modelResTable.modelResEffect.Length; ++i)
            {
                if (modelResTable.modelResEffect[i].EffectId > 0)
                    show.AddPartEffect(modelResTable.modelResEffect[i].EffectId, modelResTable.modelResEffect[i].Bind);
            }
        }
        show.SetShaderEffect(modelResTable);
        // The bounds come straight from the table, for example BoundSizeX/Y/Z 1,2,1 becomes
        // (1,2,1).
        show.EquipSize = new Vector3(modelResTable.BoundSizeX, modelResTable.BoundSizeY, modelResTable.BoundSizeZ);
        show.EquipCenter = new Vector3(modelResTable.BoundCenterX, modelResTable.BoundCenterY, modelResTable.BoundCenterZ);
        show.MatID = matID;
        show.MeshID = meshID;
        return go;
    }

    public void AddPartEffect(int id, string boneName)
    {
        if (m_effectGo != null)
        {
            DestroyImmediate(m_effectGo);
        }
        if (m_effectID != 0)
        {
            ResourceMgr.UnloadAsset(m_effectID);
            m_effectID = 0;
        }

        Object effect = ResourceMgr.LoadAsset(id, RegularResType.Effect, false, true);
        if(effect == null)
        {
            ResourceMgr.UnloadAsset(id);
            return;
        }
        GameObject go = Instantiate(effect) as GameObject;
        // m_effectGo is assigned before the null check, so a failed cast leaves it null.
        m_effectGo = go;
        if (go == null)
        {
            ResourceMgr.UnloadAsset(id);
            return;
        }
        m_effectID = id;
        go.name = id.ToString();

        bool isFind = false;
        for (int i= 0,imax = m_bones.Length; i<imax;++i)
        {
            if(boneName == m_bones[i].name)
            {
                EffectconfigTable table = (EffectconfigTable)TableManager.GetTableData((int)TableID.EffectconfigTableID, id);
                // The matched bone's local rotation is zeroed before parenting, so the table's
                // offsets apply to an unrotated bone.
                m_bones[i].transform.localEulerAngles = Vector3.zero;
                go.transform.parent = m_bones[i];
                go.transform.localPosition = new Vector3(table.xPosition,table.yPosition,table.zPosition);
                go.transform.localEulerAngles = new Vector3(table.xRotation, table.yRotation, table.zRotation);
                go.transform.localScale = new Vector3(table.xScale, table.yScale, table.zScale);
                isFind = true;
                break;
            }
        }
        // When no bone carries boneName, the effect is parented to the root with zero scale, which
        // leaves it invisible.
        if (!isFind)
        {
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.zero;
        }
    }
	// Use this for initialization
	void Start () 
    {
        PlayIdle();
	}

    void PlayIdle()
    {
        // The idle clip plays only when an Animation component exists and contains the "town_idle"
        // clip.
        if (GetComponent<Animation>() != null && GetComponent<Animation>()["town_idle"] != null)
        {
            GetComponent<Animation>()["town_idle"].wrapMode = WrapMode.Loop;
            GetComponent<Animation>().Play("town_idle");
        }
    }

    void OnDestroy()
    {
        ResourceMgr.UnloadAsset(MatID);
        ResourceMgr.UnloadAsset(MeshID);
        // The material and mesh IDs are always unloaded, while the effect ID is unloaded only if
        // an effect was loaded.
        if (m_effectID != 0)
        {
            ResourceMgr.UnloadAsset(m_effectID);
        }
    }

    void OnEnable()
    {
        PlayIdle();
    }
    void OnDisable()
    {
        if (GetComponent<Animation>() != null)
        {
            GetComponent<Animation>().Stop();
        }
    }

    public void SetShaderEffect(ModelResTable resInfo)
    {
        // A MeshRenderer is looked for only on the root, and a SkinnedMeshRenderer is searched for
        // in the children.
        MeshRenderer mr = GetComponent<MeshRenderer>();
        SkinnedMeshRenderer smr = null;
        Material mat = null;
        if (mr == null)
        {
            smr = GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                mat = smr.material;
            }
        }
        else
        {
            mat = mr.material;
        }
        if (mat == null)
            return;
        string shaderName = mat.shader.name;
        string replaceShaderName = "Custom/MonsterShader";
        // The shader is always replaced with this fixed name, whatever resInfo holds.
        mat.shader = Shader.Find(replaceShaderName);
    }
}
