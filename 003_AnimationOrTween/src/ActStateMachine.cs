/*
 * Runs one active ISingleState at a time, chosen by ActStateType from a registry dictionary, as a
 * MonoBehaviour base class. Awake calls the subclass Init hook first, then registers and enters an
 * EmptyState, so m_currentState has a value before any later switch. Each frame the current
 * state's Update runs before the OnUpdate hook. Unity's Start, OnEnable, OnDisable and OnDestroy
 * callbacks are forwarded to the OnShow, OnHide and OnDestruct hooks for subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActStateMachine : MonoBehaviour
{
    /// <summary>
    /// No-op state used as the initial state, which lets SwitchToState call Leave on the current
    /// state without a null check.
    /// </summary>
    public class EmptyState : ISingleState
    {
        public void Enter(params object[] args)
        {
        }

        public void Update()
        {
        }

        public void Leave()
        {
        }

        public void Reset(params object[] args)
        {
        }
    }

    private ISingleState m_currentState;
    private ActStateType m_currentStateType;
    /// <summary>
    /// Holds the type that was current before the last real transition; it stays unchanged when a
    /// switch re-enters the same state through Reset.
    /// </summary>
    private ActStateType m_preStateType;

    private Dictionary<ActStateType, ISingleState> m_states = new Dictionary<ActStateType, ISingleState>();

    /// <summary>
    /// Set after the first Start. Unity calls OnEnable before Start, so OnEnable checks this flag
    /// to keep OnShow from running twice on the first activation.
    /// </summary>
    [HideInInspector]
    public bool IsStarted;

    [HideInInspector]
    public Transform CatchedTrans;

    [HideInInspector]
    public GameObject CatchedGo;

    public ISingleState CurrentState
    {
        get { return m_currentState; }
    }

    public ActStateType CurrentStateType
    {
        get { return m_currentStateType; }
    }

    public ActStateType PreStateType
    {
        get { return m_preStateType; }
    }

    void Awake()
    {
        CatchedTrans = transform;
        CatchedGo = gameObject;

        // Init runs before the EmptyState is registered, so subclass states added here take their
        // own keys. An Empty key added by Init would make the AddState below a no-op.
        Init();
        m_currentState = new EmptyState();
        AddState(ActStateType.Empty, m_currentState);
        SwitchToState(ActStateType.Empty);
    }

    void OnEnable()
    {
        if (IsStarted)
            OnShow();
    }

    // Use this for initialization
    void Start()
    {
        OnShow();
        IsStarted = true;
    }

    void OnDisable()
    {
        OnHide();
    }

    void Update()
    {
        if (m_currentState != null)
            m_currentState.Update();
        float deltaTime = Time.deltaTime;
        OnUpdate(deltaTime);
    }

    void OnDestroy()
    {
        OnDestruct();
        m_states.Clear();
    }

    /// <summary>
    /// Override to veto transitions; a false return makes SwitchToState return false without
    /// touching any state.
    /// </summary>
    protected virtual bool CanSwitchState(ActStateType newState)
    {
        return true;
    }

    /// <summary>
    /// For a different registered state, this calls Leave on the old state, records the previous
    /// type and then calls Enter with args; for the current state it calls Reset instead. An
    /// unregistered type changes nothing yet still returns true, so true only means the guard
    /// passed.
    /// </summary>
    public virtual bool SwitchToState(ActStateType stateType, params object[] args)
    {
        if (!CanSwitchState(stateType))
            return false;
        ISingleState state = null;
        if (m_states.TryGetValue(stateType, out state) && state != null)
        {
            if (state != m_currentState)
            {
                m_currentState.Leave();
                m_currentState = state;
                m_preStateType = m_currentStateType;
                m_currentStateType = stateType;
                m_currentState.Enter(args);
            }
            else
            {
                m_currentState.Reset(args);
            }
        }
        return true;
    }

    public void AddState(ActStateType type, ISingleState state)
    {
        // Registration is first-wins: a duplicate key or a null state is ignored silently, and
        // replacing an entry goes through ModifyState.
        if (!m_states.ContainsKey(type) && state!=null)
        {
            m_states.Add(type, state);
        }
    }

    public void ModifyState(ActStateType type, ISingleState state)
    {
        if (m_states.ContainsKey(type) && state != null)
        {
            // Replacing the entry for the current type does not change m_currentState; the new
            // object is used only on a later switch from another state.
            m_states[type] = state;
        }
    }

    public void RemoveState(ActStateType type)
    {
        if (m_states.ContainsKey(type))
        {
            m_states.Remove(type);
        }
    }

    public virtual void Init()
    {
    }

    public virtual void OnUpdate(float deltaTime)
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnHide()
    {
    }

    public virtual void OnDestruct()
    {
    }
}
