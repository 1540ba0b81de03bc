/*
 * Keeps static pools of reusable scene objects: HUD instances, base body models per role id, and
 * enemy root objects, each parked inactive under a container that survives scene loads. Init must
 * run first, because it creates the containers, loads the HUD prefab and fills the body and HUD
 * pools in advance. Find methods pop an object and activate it, Recycle methods deactivate it,
 * reparent it and push it back, and ClearPool trims or empties the pools. CreateCharacter turns
 * table ids into mesh and texture ids, reuses a pooled enemy root or builds a new one, attaches a
 * Hero or Enemy component, then reinitialises it and applies its appearance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterFactory 
{
    #region // ##### 对象池相关变量 #####
    public const int MAX_HUD_OBJ_COUNT = 30;
    public const int MAX_BODY_BASE_SIZE = 5;
    public const int MAX_ENEMY_POOL_SIZE = 0;

    /// <summary>
    /// Maps a role id to a stack of inactive body instances; RecycleRoleBody adds a new entry when
    /// it meets an id not present yet.
    /// </summary>
    private static Dictionary<int, BetterList<GameObject>> m_roleBodyPool = new Dictionary<int, BetterList<GameObject>>();
    private static BetterList<GameObject> m_hudPool = new BetterList<GameObject>();
    private static BetterList<Enemy> m_enemyPool = new BetterList<Enemy>();
    public static GameObject HudPrefab = null;
    private static Transform m_enemyPoolContainer = null;
    private static Transform m_roleBodyPoolContainer = null;
    private static Transform m_hudPoolContainer = null;
    #endregion

    // 初始化对象池
    public static void Init()
    {
        GameObject obj = null;
        // 敌方场景角色对象统一成组
        obj = new GameObject("EnemyPoolContainer");
        GameObject.DontDestroyOnLoad(obj);
        m_enemyPoolContainer = obj.transform;
        // 缓存角色基础模型的统一容器
        obj = new GameObject("RoleBodyPoolContainer");
        GameObject.DontDestroyOnLoad(obj);
        m_roleBodyPoolContainer = obj.transform;
        // 缓存Hud统一容器
        obj = new GameObject("HudPoolContainer");
        GameObject.DontDestroyOnLoad(obj);
        m_hudPoolContainer = obj.transform;

        // The HUD prefab is loaded by resource id and kept public; the HUD loop at the end of Init
        // instantiates it MAX_HUD_OBJ_COUNT times.
        HudPrefab = ResourceMgr.LoadAsset(20007, typeof(GameObject), false) as GameObject;

        // 预先将常用的职业角色身体模型保存起来
        for (int i = 1; i <= 5; ++i)
        { 
            int roleId = i;
            BetterList<GameObject> poolList = new BetterList<GameObject>();
            // Dictionary.Add throws on a duplicate key, and this dictionary is static and
            // ClearPool only trims its lists, so Init can run only once per session.
            m_roleBodyPool.Add(roleId, poolList);
           
            for (int j = 0; j < CharacterFactory.MAX_BODY_BASE_SIZE; ++j)
            {
                GameObject baseInst = null;
                // The asset is loaded again on every pass; when it comes back null nothing is
                // added, so a role's list can end up holding fewer than MAX_BODY_BASE_SIZE bodies.
                Object data = ResourceMgr.LoadAsset(roleId, RegularResType.CharacterBase, false, true);
                if(data != null)
                {
                    baseInst = Object.Instantiate(data) as GameObject;
                    baseInst.AddComponent<CharacterAppearance>();
                }

                if (baseInst != null)
                {
                    GameObject.DontDestroyOnLoad(baseInst);
                    poolList.Add(baseInst);
                    baseInst.transform.parent = m_roleBodyPoolContainer;
                    // Pooled objects are stored inactive, and FindRoleBody reactivates them as it
                    // hands them out.
                    baseInst.SetActive(false);
                }
            }
        }

        // creat hud pool
        for (int i = 0; i < CharacterFactory.MAX_HUD_OBJ_COUNT; ++i)
        {
            GameObject hud = GameObject.Instantiate(HudPrefab) as GameObject;
            m_hudPool.Add(hud);
            GameObject.DontDestroyOnLoad(hud);
            hud.transform.parent = m_hudPoolContainer;
            hud.SetActive(false);
        }
    }

    /// <summary>
    /// Trims the HUD and body pools, destroys every pooled enemy root, then clears the caches held
    /// by CharacterAppearance.
    /// </summary>
    public static void ClearPool() 
    {        
        ClearAllHud();
        ClearAllRoleBody();
        ClearAllRoot();
        CharacterAppearance.ClearAllPartAndGO();
    }


    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    #region // ##### Hud对象池接口 #####

    public static GameObject FindHud()
    {
        // BetterList.Pop removes the most recently added item, so the pool works as a stack; when
        // it is empty the method returns null instead of creating a new HUD, and callers must
        // handle that.
        if (m_hudPool.size > 0)
        {
            GameObject obj = m_hudPool.Pop();
            obj.SetActive(true);
            return obj;
        }
        return null;
    }


    public static void RecycleHud(GameObject go)
    {
        if (go != null)
        {
            // The container is null until Init has run; in that case the object keeps its current
            // parent but is still deactivated and pooled.
            if (m_hudPoolContainer != null)
            {
                go.transform.parent = m_hudPoolContainer;
            }
            go.SetActive(false);
            m_hudPool.Add(go);
        }
    }

    public static void ClearAllHud()
    {
        // Destroys only the surplus above MAX_HUD_OBJ_COUNT: with 33 in the pool the loop runs for
        // i = 33, 32 and 31, destroying 3 and leaving 30. HUDs currently handed out are not
        // counted.
        for (int i = m_hudPool.size; i > CharacterFactory.MAX_HUD_OBJ_COUNT; --i)
        {
            GameObject obj = m_hudPool.Pop();
            if (obj != null)
            {
                GameObject.Destroy(obj);
            }
        }
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    #region // ###### 角色模型容器对象池接口 #####

    public static GameObject FindRoleBody(int id)
    {
        BetterList<GameObject> poolList = null;
        // Returns null for an unknown id or an empty list.
        if (m_roleBodyPool.TryGetValue(id, out poolList) && poolList.size > 0)
        {
            GameObject obj = poolList.Pop();
            obj.SetActive(true);
            return obj;
        }
        return null;
    }

    public static void RecycleRoleBody(int id, GameObject go)
    {
        if (go != null)
        {
            if (m_roleBodyPoolContainer != null)
            {
                go.transform.parent = m_roleBodyPoolContainer;
            }
            go.SetActive(false);

            BetterList<GameObject> poolList = null;
            if (m_roleBodyPool.TryGetValue(id, out poolList))
            {
                poolList.Add(go);
            }
            else
            {
                poolList = new BetterList<GameObject>();
                poolList.Add(go);
                m_roleBodyPool.Add(id, poolList);
            }
        }
    }

    public static void ClearAllRoleBody()
    {
        for (int i = 1; i <= 4; ++i)
        {
            var id = i;
            // The indexer throws if the id is missing; Init creates the entries for ids 1 to 5.
            var poolList = m_roleBodyPool[id];
            // Trims the list down to MAX_BODY_BASE_SIZE: with 7 bodies pooled, 2 are popped and
            // destroyed.
            for (int size = poolList.size; size > CharacterFactory.MAX_BODY_BASE_SIZE; --size)
			{
                GameObject obj = poolList.Pop();
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}
        }

        foreach (var unit in m_roleBodyPool)
        {
            // Lists for ids above 100 are emptied completely instead of trimmed; only list
            // contents change, so enumerating the dictionary stays valid.
            if (unit.Key > 100)
            {
                var poolList = m_roleBodyPool[unit.Key];
                for (int size = poolList.size; size > 0; --size)
                {
                    GameObject obj = poolList.Pop();
                    if (obj != null)
                    {
                        GameObject.Destroy(obj);
                    }
                }
            }
        }
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    #region // ##### 角色根节点 #####

    public static GameObject FindCharacterRoot(CharacterType type)
    {
        // Only enemy roots are pooled, so any other type returns null and the caller builds a
        // fresh root.
        if (type == CharacterType.Enemy)
        {
            if (m_enemyPool.size > 0)
            {
                CharacterBase chara = m_enemyPool.Pop();
                chara.CatchedGo.SetActive(true);
                return chara.CatchedGo;
            }
        }
        return null;
    }

    public static void RecycleCharacterRoot(CharacterBase chara)
    {
        if (chara == null)
            return;
        
        // Every type is hidden, but only enemies are stored for reuse.
        chara.CatchedGo.SetActive(false);
        if (chara.RoleType == CharacterType.Enemy)
        { 
            m_enemyPool.Add(chara as Enemy);
            chara.CatchedTrans.parent = m_enemyPoolContainer;
        }
    }

    public static void ClearAllRoot()
    { 
        // Destroys the GameObject of every pooled enemy and leaves the pool empty.
        for (int i = m_enemyPool.size; i > 0; --i)
        {
            Enemy chara = m_enemyPool.Pop();
            if (chara != null && chara.CatchedGo != null)
            {
                GameObject.Destroy(chara.CatchedGo);
            }
        }
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    #region // ##### Factory接口     #####
    public static CharacterBase CreateCharacter(int type, int id, int meshID, int matID, int roleID)
    {
        // Converts the integer to CharacterType and passes no ModelResTable row.
        return CharacterFactory.CreateCharacter((CharacterType)type, id, meshID, matID, roleID, null);
    }

    public static CharacterBase CreateCharacter(CharacterType type, int id)
    {
        // For enemies, id is an EnemysTable key whose ModelID selects the ModelResTable row; for
        // other types, id is that row key directly. If either row is missing the result is null,
        // and the original id is passed on as roleID.
        int realID = id;
        int meshID = 0;
        int matID = 0;
        ModelResTable modelTable = null;
        if (type == CharacterType.Enemy)
        {
            EnemysTable dbData = TableManager.GetTableData((int)TableID.EnemysTableID, id) as EnemysTable;
            if (dbData == null)
            {
                return null;
            }
            realID = dbData.ModelID;
        }

        modelTable = TableManager.GetTableData((int)TableID.ModelResTableID, realID) as ModelResTable;
        if (modelTable == null)
        {
            return null;
        }
        realID = modelTable.ModelId;
        meshID = modelTable.ModelId;
        matID = modelTable.TextureId;

        return CreateCharacter(type, realID, meshID, matID, id, modelTable);
    }

    public static CharacterBase CreateCharacter(CharacterType type, int id, int meshID, int matID, int roleID, ModelResTable resInfo)
    {
        // Reuses a pooled enemy root when one is available; otherwise it makes a new root named
        // after the type.
        GameObject rootGo = FindCharacterRoot(type);
        if (rootGo == null)
        {
            rootGo = new GameObject(type.ToString());

            if(rootGo.GetComponent<UnityEngine.NavMeshAgent>() == null)
            {
                var nav_agent = rootGo.AddComponent<UnityEngine.NavMeshAgent>();
                // A new root gets a NavMeshAgent with avoidance priority 1, where Unity treats
                // lower values as more important, on a range from 0 to 99.
                nav_agent.avoidancePriority = 1;
            }
            GameObject.DontDestroyOnLoad(rootGo);
        }

        // A reused root already carries its Hero or Enemy component, so InitCharacter finds that
        // component instead of adding another.
        CharacterBase role = InitCharacter(type, id, rootGo, resInfo);

        role.RoleID = roleID;
        role.ReInit();
        // Applies the mesh and texture ids last, after the role id has been set and ReInit has
        // run.
        role.UpdateAppearance(meshID, matID, false);
        return role;
    }

    private static CharacterBase InitCharacter(CharacterType type, int id, GameObject root, ModelResTable resInfo)
    {
        if (root == null)
        {
            return null;
        }

        CharacterBase chara = null;
        // Hero roots get the id as JobID and go on the "Our" layer; enemy roots get the
        // ModelResTable row and go on the "Enemy" layer.
        if (type == CharacterType.Hero)
        {
            Hero master = root.GetComponent<Hero>();
            if (master == null)
            {
                master = root.AddComponent<Hero>();
            }
            master.JobID = id;
            root.layer = LayerMask.NameToLayer("Our");
            chara = master;
        }
        if (type == CharacterType.Enemy)
        {
            Enemy monster = root.GetComponent<Enemy>();
            if (monster == null)
            {
                monster = root.AddComponent<Enemy>();
            }
            monster.SetResInfo(resInfo);
            root.layer = LayerMask.NameToLayer("Enemy");
            chara = monster;
        }

        // Through the table overload, this id is ModelResTable.ModelId.
        chara.BaseResID = id;
        return chara;
    }

    #endregion
}
