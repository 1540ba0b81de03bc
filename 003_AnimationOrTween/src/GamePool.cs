/*
 * Keeps a stack of inactive, pre-made copies of a prefab so callers can take and return them
 * instead of creating and destroying them each time. Init fills the stack with max copies, Spawn
 * pops one (or makes a new one when extension is allowed), and Recycle deactivates an object and
 * pushes it back. Init must run before Spawn, Recycle or Clear, since it creates the list. All
 * pooled objects share one parent Transform, either a container made by Init or one set by the
 * caller.
 */
using UnityEngine;

public class GamePool<T> where T : Object
{
    protected BetterList<T> m_pool;

    protected GameObject m_prefab;

    protected int m_max;

    protected string m_name;

    /// <summary>
    /// When true, Spawn builds a fresh copy instead of returning null once the stack is empty.
    /// </summary>
    protected bool m_extend;

    protected Transform m_parent;

    /// <summary>
    /// Chosen at construction: true makes Init create its own persistent container and blocks the
    /// PoolContainer setter.
    /// </summary>
    protected bool m_autoParent;

    public GamePool(bool auto = true)
    {
        m_autoParent = auto;
    }

    /// <summary>
    /// The setter only takes effect for pools built with auto set to false, and should be set
    /// before Init so created copies get parented.
    /// </summary>
    public Transform PoolContainer
    {
        get
        {
            return m_parent;
        }
        set
        {
            if (m_autoParent)
            {
                Debug.Log("this pool cannot set pool container");
                return;
            }
            m_parent = value;
        }
    }

    public virtual void Init(GameObject pre, int max, string name, bool extend = false)
    {
        if (m_autoParent)
        {
            GameObject go = new GameObject(name + "PoolContainer");
            GameObject.DontDestroyOnLoad(go.gameObject);
            m_parent = go.transform;
        }

        m_prefab = pre;
        m_max = max;
        m_name = name;
        m_extend = extend;

        m_pool = new BetterList<T>();
        // Each copy is made inactive and parented under the container by CreateOne before it is
        // stored.
        for (int i = 0; i < m_max; ++i)
        {
            T t =  CreateOne();
            m_pool.Add(t);
        }
    }

    /// <summary>
    /// The returned object stays inactive and under the container; activating and placing it is
    /// left to the caller.
    /// </summary>
    public T Spawn()
    {
        if (m_pool.size > 0)
        {
            return m_pool.Pop();
        }
        else if (m_extend)
        {
            // m_max counts every copy ever made, so it grows by one for each copy built here.
            T t = CreateOne();
            m_max++;
            return t;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Accepts a GameObject even when T is a component type, resolving T by cast or GetComponent.
    /// There is no duplicate check, so recycling the same object twice stores it twice.
    /// </summary>
    public bool Recycle(GameObject target)
    {
        if (target == null)
        {
            return false;
        }

        T t = (object)target as T;
        if (t == null)
        {
            t = target.GetComponent<T>();
        }
        if (t == null)
        {
            Debug.LogWarning(string.Format("Recycle target: {0} without {1}", target.name, typeof(T).ToString()));
            return false;
        }

        if (m_parent != null)
        {
            target.transform.parent = m_parent;
        }

        target.SetActive(false);
        // Pushed onto the same stack that Spawn pops, so the most recently recycled object is
        // handed out first.
        m_pool.Add(t);
        return true;
    }

    /// <summary>
    /// Destroying the container also destroys every pooled copy parented under it; after this the
    /// pool needs Init again.
    /// </summary>
    public virtual void Clear()
    {
        if (m_prefab != null)
        {
            GameObject.Destroy(m_prefab.gameObject);
        }
        m_prefab = null;

        if (m_parent != null)
        {
            GameObject.Destroy(m_parent.gameObject);
        }
        m_parent = null;

        m_pool.Clear();
        m_pool = null;
    }

    protected T CreateOne()
    {
        GameObject go = InstantiateOne();
        if (go == null)
        {
            return null;
        }

        go.name = m_name;
        go.SetActive(false);
        GameObject.DontDestroyOnLoad(go.gameObject);
        if (m_parent != null)
        {
            go.transform.parent = m_parent;
        }

        // The cast succeeds when T is GameObject; otherwise the component of type T is looked up
        // on the instance.
        T t = (object)go as T;
        if (t == null)
        {
            t = go.GetComponent<T>();
        }
        if (t == null)
        {
            Debug.LogError(string.Format("{0}'s prefab without {1}", m_name, typeof(T).ToString()));
            return null;
        }
        return t;
    }

    protected virtual GameObject InstantiateOne()
    {
        GameObject go = GameObject.Instantiate(m_prefab) as GameObject;
        return go;
    }

    protected int GetSize()
    {
        return m_pool.size;
    }
}
