/*
 * Drives a combat character as a state machine. Init registers one ISingleState object per
 * ActStateType (idle, run, attack, hit reaction, fall, stand-up, death and sprint), SwitchToState
 * moves between them, and the current state's Update runs every frame. Most states play clips
 * through PlayAnimation, which schedules a TimerManager callback near the end of a one-shot clip,
 * and those callbacks usually trigger the next switch. ReInit fetches or loads the body model,
 * parents it under this object and calls OnShow one frame later; OnDestruct and RecycleCharacter
 * undo this and return pooled objects. Hits enter through BeHit, which rolls buffs and a reaction
 * type, applies damage and then enters the hit-reaction state, while helpers near the end turn the
 * NavMeshAgent and NavMeshObstacle on and off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using System;
public abstract class CharacterBase : ActStateMachine, CharacterAppearanceNotify
{
    /// <summary>
    /// Clip names looked up in the legacy Animation component. HERO_STAND_FELL_ANIM,
    /// HERO_FLY_HIT_ANIM and HERO_DIE_ANIM hold the same string, so code that branches by comparing
    /// clip names, as BeHitState.GotoNextState does, cannot tell them apart.
    /// </summary>
    public const string HERO_HIT_ANIM = "stand_hit";
    public const string HERO_STAND_FELL_ANIM = "dead/down";
    public const string HERO_STAND_UP_ANIM = "stand_up";
    public const string HERO_FLY_HIT_ANIM = "dead/down";
    public const string HERO_TOWN_IDLE_ANIM = "town_idle";
    public const string HERO_BATTLE_RUN_ANIM = "town_run";
    public const string HERO_DIE_ANIM = "dead/down";
    public const string HERO_DIZZY_ANIM = "dizzy";
    public const string HERO_SPRINT_ANIM = "sprint";
    public const string HERO_SHAPE_CHANGE_ANIM = "shape_change";

    //状态切换表
    protected static int[,] m_enemyStateTransitionNet = new int[,] 
	{ 
		{1,1,1,1,1,1,1,1,1},
		{1,1,1,1,1,1,1,0,1},
		{1,1,1,1,1,1,0,0,1},
		{1,1,0,0,1,1,0,0,1},
		{1,1,0,0,1,1,1,1,1},
		{1,0,0,0,0,0,0,0,0},
		{1,0,1,1,1,1,0,1,1},
        {1,1,0,0,0,1,0,0,0},
        {1,1,1,1,1,1,1,1,1}
	};
  
    /// <summary>
    /// The array is static, so every character shares it. AttackState sets entry [3,2] to 1 when a
    /// skill with ReleaseType 3 starts and sets it back to 0 after that skill's RunTime, and every
    /// reader of the table sees the change. The CanSwitchState override at the end returns true
    /// without reading either table.
    /// </summary>
    protected static int[,] m_localStateTransition = new int[,] 
    { 
        {1,1,1,1,1,1,1,1,1},
		{1,1,1,1,1,1,1,0,1},
		{1,1,1,1,1,1,0,0,1},
		{1,1,0,1,1,1,0,0,0},		
		{1,1,0,0,1,1,1,1,0},
		{1,1,0,0,0,1,0,0,0},
		{1,0,0,0,1,1,0,1,0},
        {1,1,0,0,0,1,1,0,0},
        {1,1,0,1,1,1,1,1,0}
    };

    /// <summary>
    /// Identity and resource keys set from outside. BaseResID selects the body model in ReInit and
    /// OnDestruct, and it seeds the first normal-attack skill ID as BaseResID * 1000 + 6100001.
    /// </summary>
    [HideInInspector]
    public int RoleID;
    [HideInInspector]
    public int BaseResID;
    [HideInInspector]
    public PlayType playType;

    ModelResTable modelResInfo;
    public int Pid;

    private AudioSource m_characterAudioSource;
    public AudioSource CharacterAudioSource
    {
        get { return m_characterAudioSource; }
        set { m_characterAudioSource = value; }
    }

    /// <summary>
    /// Legacy Animation on the loaded body, set in ReInit; while it is null, PlayAnimation only
    /// runs a one-shot callback. m_currentAnim is the clip started last, and OnShow and Spawn
    /// replay it when nothing is playing. RunToPosition writes m_moveTarget before switching to
    /// Run, and RunState reads it on entry.
    /// </summary>
    public Animation m_animation;
    public AnimationState m_currentAnim;
    public Vector3 m_moveTarget;
    //当前角色行为树
    private ExternalBehavior m_characterExternalBehavior;
    public ExternalBehavior CharacterExternalBehavior
    {
        get { return m_characterExternalBehavior; }
        set { m_characterExternalBehavior = value; }
    }

    private BehaviorTree m_characterBehaviorTree;
    public BehaviorTree CharacterBehaviorTree
    {
        get { return m_characterBehaviorTree; }
        set { m_characterBehaviorTree = value; }
    }
    private BoxCollider m_characterHitBox;
    protected NavMeshAgent m_characterNavMeshAgent;

    protected NavMeshObstacle m_characterNavMeshObstacle;
    protected Rigidbody m_rigidbody;

    protected Transform[] m_bones;
    public Transform[] Bones
    {
        get { return m_bones; }
    }

    private Transform m_trans;

    /// <summary>
    /// Hit box sizes and navmesh obstacle bounds. SetBoxMeshObstacle overwrites all four from
    /// ModelResInfo, and InitCharacterBehaviorTree sizes the agent from BoundSize.
    /// </summary>
    public Vector3 BoundSize = Vector3.one;
    public Vector3 BoundCenter = Vector3.up;
    public Vector3 BoxSize = Vector3.one;
    public Vector3 BoxCenter = Vector3.up;
    //属性
    protected CharacterAttr m_attribute;
    public CharacterAttr CharacterAttribute
    {
        get { return m_attribute; }
    }

    protected CharacterAppearance m_appearance;
    public CharacterAppearance Appearance
    {
        get { return m_appearance; }
    }
    protected CharacterAppearance m_appearanceBak;
    public CharacterAppearance AppearanceBak
    {
        get { return m_appearanceBak; }
    }
    //技能
    public Dictionary<int, Skill> m_skillList = new Dictionary<int, Skill>();

    /// <summary>
    /// The skill being executed. Attack treats a non-null value as busy and queues further requests
    /// instead of starting them; AttackState.Leave clears it for heroes unless the skill has
    /// ReleaseType 3.
    /// </summary>
    protected Skill m_currentSkill;
    public Skill CurrentSkill
    {
        get { return m_currentSkill; }
        set { m_currentSkill = value; }
    }
    /// <summary>
    /// Last skill started by Attack. It is kept after m_currentSkill is cleared, so the Run and
    /// BeHit states can keep updating a ReleaseType 3 skill that runs while the character moves.
    /// </summary>
    protected Skill m_lastSkill;
    public Skill LastSkill
    {
        get { return m_lastSkill; }
    }
    /// <summary>
    /// First ID of the three-step normal combo, computed in OnShow and ChangePhantomBack. For
    /// example, BaseResID 2 gives 2000 + 6100001 = 6102001.
    /// </summary>
    protected int m_normalSkillID;
    protected int m_currentSkillID;
    public int CurrentSkillID
    {
        get { return m_currentSkillID; }
        set { m_currentSkillID = value; }
    }
    /// <summary>
    /// Combo input queued by Attack while a skill is current. AttackState.Reset moves it into the
    /// state and resets this field to 0.
    /// </summary>
    protected int m_nextSkillID;

    /// <summary>
    /// BeHitState.Init sets this to true only for bullets with HitType 0, and BeHitState.Leave
    /// clears it.
    /// </summary>
    protected bool m_canChangeState;
    protected GameObject m_baseGo;
    public GameObject BaseGo
    {
        get
        {
            return m_baseGo;
        }
    }

    private bool m_dead;
    public bool Dead
    {
        get { return m_dead; }
        set { m_dead = value; }
    }

    private bool m_invincible;
    public bool Invincible
    {
        get { return m_invincible; }
        set { m_invincible = value; }
    }

    /// <summary>
    /// Both start true and ReInit sets them to false. OnDestruct returns at once while
    /// m_isDestroyed is true, so destroying a character that never went through ReInit, or
    /// destroying one twice, does nothing.
    /// </summary>
    protected bool m_loadFinish = true;
    protected bool m_isDestroyed = true;

    public bool IsDestroyed
    {
        get { return m_isDestroyed; }
    }

    protected Vector3 m_headPosition;
    public Vector3 HeadPosition
    {
        get { return m_headPosition; }
    }
    private bool m_isUnMove;
    public bool IsUnMove
    {
        get { return m_isUnMove; }
        set { m_isUnMove = value; }
    }

    private Vector3 m_BeHitPosition;
    public Vector3 BeHitPosition
    {
        get { return m_BeHitPosition; }
        set { m_BeHitPosition = value; }
    }

    private float m_NormalAttackDistance;
    public float NormalAttackDistance
    {
        get { return m_NormalAttackDistance; }
        set { m_NormalAttackDistance = value; }
    }

    public ModelResTable ModelResInfo
    {
        get { return modelResInfo; }
        set { modelResInfo = value; }
    }

    protected float m_rotateSpeed = 20;

    private int m_NavMeshIndex = -1;
    public int NavMeshIndex
    {
        get { return m_NavMeshIndex; }
        set { m_NavMeshIndex = value; }
    }

    private EffectAttr m_hitPointEffectAttr;
    /// <summary>
    /// Attacker behind the current hit. BeHitHurt reads its attributes and CurrentSkillID, so it
    /// has to be set before BeHit runs.
    /// </summary>
    protected CharacterBase m_attackCharacter;
    public CharacterBase AttackCharacter
    {
        get { return m_attackCharacter; }
        set { m_attackCharacter = value; }
    }
    private BufferMgr m_bufferMgr;
    public BufferMgr BufferMgr
    {
        get { return m_bufferMgr; }
        set { m_bufferMgr = value; }
    }
    /// <summary>
    /// Subclasses override this. IdleState, SetBoxMeshObstacle, BeHitHurt, StopMove and
    /// AttackState.Leave branch on its Enemy and Hero values.
    /// </summary>
    public virtual CharacterType RoleType
    {
        get
        {
            return CharacterType.Any;
        }
    }

    public BoxCollider CharacterHitBox
    {
        get
        {
            return m_characterHitBox;
        }
        set
        {
            m_characterHitBox = value;
        }
    }
    public NavMeshObstacle CharacterNavMeshObstacle
    {
        get
        {
            return m_characterNavMeshObstacle;
        }
        set
        {
            m_characterNavMeshObstacle = value;
        }
    }
    public NavMeshAgent CharacterNavMeshAgent
    {
        get { return m_characterNavMeshAgent; }
        set { m_characterNavMeshAgent = value; }
    }

    /// <summary>
    /// Passes loop as true whatever the loop argument is. PlayAnimation schedules no timer for
    /// looping clips, so a callback handed in here is never run.
    /// </summary>
    public void PlayLoopAnimation(string aniName, float crossFacdeTime = 0.3f, bool loop = true, TimerCallBack callback = null)
    {
        PlayAnimation(aniName, crossFacdeTime, true, callback, 0, false, 0, 0);
    }

    /// <summary>
    /// Plays a clip once. timeOffset is a fraction of the clip length, clamped to -1..1, unless
    /// isOffsetObsolute is true, in which case it is in seconds. The callback fires at the clip
    /// length plus that offset.
    /// </summary>
    public float PlayNormalAnimation(string aniName, TimerCallBack callback, float timeOffset, bool isOffsetObsolute = false, float crossFadeTime = 0.3f)
    {
        return PlayAnimation(aniName, crossFadeTime, false, callback, timeOffset, isOffsetObsolute, 0, 0);
    }

    /// <summary>
    /// Returns the playing length after the startTime and expectTime adjustments, without the
    /// callback offset. It returns 0 when the clip is missing or startTime is at or past its end.
    /// </summary>
    public float PlayAnimation(string aniName, float crossFadeTime, bool loop, TimerCallBack callback, float timeOffset, bool isOffsetObsolute, float expectTime, float startTime)
    {
        // animLen ends up as the signed shift of the callback relative to the clip end.
        float animLen = timeOffset;
        // With no Animation component or no such clip, a one-shot callback runs at once so callers
        // waiting on it still advance; a looping request drops its callback.
        if (m_animation == null)
        {
            if (!loop && callback != null)
            {
                callback();
            }
            return 0;
        }
        AnimationState anim = m_animation[aniName];
        if (anim == null)
        {
            if (!loop && callback != null)
            {
                callback();
            }
            return 0;
        }

        float aniLength = anim.length;

        // Relative offset: a 1.0 s clip with timeOffset -0.3 gives animLen -0.3 s, and a
        // timeOffset of 2.5 clamps to 1.0 and gives +1.0 s.
        if (!isOffsetObsolute)
        {
            if (timeOffset < -1.0f)
            {
                timeOffset = -1.0f;
            }
            else if (timeOffset > 1.0f)
            {
                timeOffset = 1.0f;
            }

            animLen = aniLength * timeOffset;
        }

        // The callback may fire at most half the clip early. An absolute offset of -0.3 on a 0.4 s
        // clip becomes -0.2.
        if (animLen < aniLength * -0.5f)
        {
            animLen = aniLength * -0.5f;
        }

        // Restarting a one-shot clip that is still playing stops every clip and cancels the
        // callback scheduled for its previous run, so that callback does not fire partway through
        // the new run. Only the most recently scheduled callback is tracked in m_currentTimerCbk.
        if (m_animation.IsPlaying(aniName) && anim.wrapMode == WrapMode.Once)
        {
            m_animation.Stop();

            if (m_currentTimerCbk != null)
            {
                TimerManager.StopTimer(m_currentTimerCbk);
                m_currentTimerCbk = null;
            }
        }

        // The loop branch changes neither speed nor time and schedules no timer. This lets callers
        // such as RunState set the clip's speed before calling.
        if (loop)
        {
            anim.wrapMode = WrapMode.Loop;
        }
        else
        {
            anim.wrapMode = WrapMode.Once;

            // Starts partway into the clip: startTime 0.5 on a 2.0 s clip leaves 1.5 s. A
            // startTime at or past the end completes at once through the callback.
            if (startTime < aniLength)
            {
                anim.time = startTime;
                aniLength = aniLength - startTime;
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
                return 0;
            }

            // expectTime compresses the remaining part to last that long: 1.5 s remaining with
            // expectTime 0.5 gives speed 3 and length 0.5. An expectTime that is not positive, or
            // that is at or above the remaining length, plays at speed 1.
            if (expectTime > 0 && expectTime < aniLength)
            {
                anim.speed = aniLength / expectTime;
                aniLength = expectTime;
            }
            else
            {
                anim.speed = 1.0f;
            }

            // Timer delay is the remaining length plus the offset, so 0.5 s remaining with animLen
            // -0.3 runs the callback after 0.2 s.
            if (callback != null)
            {
                TimerManager.StartTimer(callback, aniLength + animLen);
                m_currentTimerCbk = callback;
            }
        }

        anim.enabled = true;

        // The sprint clip is forced to speed 5 after everything above, overriding any expectTime
        // speed; the returned length is not rescaled.
        if (aniName == HERO_SPRINT_ANIM)
        {
            anim.speed = 5.0f;
        }

        // A cross-fade is capped at half the clip, so a 0.4 s clip with 0.3 fades over 0.2. A
        // crossFadeTime of 0 or less switches at once through Play.
        if (crossFadeTime > 0)
        {
            if (aniLength < crossFadeTime * 2)
            {
                crossFadeTime = aniLength * 0.5f;
            }

            m_animation.CrossFade(aniName, crossFadeTime);
        }
        else
        {
            m_animation.Play(aniName);
        }

        m_currentAnim = anim;

        return aniLength;
    }
    /// <summary>
    /// Loops the idle clip. For enemies, each frame disables the agent and then enables the
    /// obstacle. The order matters because OpenNavMeshObstacle does nothing while the agent is
    /// still active.
    /// </summary>
    public class IdleState : ISingleState
    {
        protected CharacterBase m_character;
        public IdleState(CharacterBase character)
        {
            m_character = character;
        }

        public void Enter(params object[] args)
        {
            m_character.PlayLoopAnimation(HERO_TOWN_IDLE_ANIM, 0.3f);
        }

        public void Update()
        {
            if(m_character.RoleType == CharacterType.Enemy)
            {
                m_character.CloseNavMeshAgent();
                m_character.OpenNavMeshObstacle();
            }
        }

        public void Leave()
        {

        }

        public void Reset(params object[] args)
        {
            m_character.PlayLoopAnimation(HERO_TOWN_IDLE_ANIM, 0.3f);
        }
    }

    /// <summary>
    /// Moves toward the character's m_moveTarget, turning toward it and using the NavMeshAgent, and
    /// switches to Idle on arrival. Both movement and clip speed come from key 26 of
    /// CharacterAttribute.AttrMap.
    /// </summary>
    public class RunState : ISingleState
    {
        protected CharacterBase m_character;
        private Vector3 m_moveTarget = Vector3.zero;
        private Vector3 m_moveDelta;
        private float m_rotantSpeed = 2;
        private NavMeshAgent m_characterNavMeshAgent;
        private Vector3 m_moveDirection;
        private Transform m_trans;
        private int m_frame;
        private float m_speed;
        private float m_tempSpeed;

        /// <summary>
        /// The agent and transform are cached once at construction, so the state keeps using the
        /// components present when Init ran.
        /// </summary>
        public RunState(CharacterBase character)
        {
            m_character = character;
            if (m_character != null)
            {
                m_characterNavMeshAgent = m_character.GetComponent<NavMeshAgent>();
                m_trans = m_character.CatchedTrans;
            }
        }

        /// <summary>
        /// Clip speed is value * 7 * 0.001 / 7, which equals value / 1000. A value of 1000 plays
        /// the run clip at speed 1.0 while the agent moves at 7 units per second. Does nothing when
        /// key 26 is absent.
        /// </summary>
        protected virtual void PlayMoveAnimation()
        {
            if (!m_character.CharacterAttribute.AttrMap.ContainsKey(26))
                return;
            float curSpeed = (m_character.CharacterAttribute.AttrMap[26] * 7 * 0.001f) / 7;
            m_character.m_animation[CharacterBase.HERO_BATTLE_RUN_ANIM].speed = curSpeed;
            m_character.PlayLoopAnimation(CharacterBase.HERO_BATTLE_RUN_ANIM, 0.3f);
        }

        /// <summary>
        /// args[0], if present, must be a boxed float; an int or double there makes the cast throw.
        /// </summary>
        public void Enter(params object[] args)
        {
            m_speed = 0;
            if (args.Length > 0)
            {
                m_speed = (float)args[0];
            }

            m_moveTarget = m_character.m_moveTarget;
            m_moveTarget.y = m_trans.position.y;
            m_moveDirection = m_moveTarget - m_trans.position;
            m_moveDirection.y = 0;
            m_rotantSpeed = m_character.m_rotateSpeed;

            // The run clip is skipped while the last skill is a running ReleaseType 3 skill, so
            // that skill's own clip keeps playing while the character moves.
            if(m_character.LastSkill == null || m_character.LastSkill.skillTable == null ||m_character.LastSkill.skillTable.ReleaseType != 3
                || !m_character.LastSkill.IsRunning)
            {
                PlayMoveAnimation();
            }
        }

        public void Update()
        {
            // The same test runs each frame. Either the run clip keeps going, or this state drives
            // the moving skill's Update, because the Attack state has already been left.
            if (m_character.LastSkill == null || m_character.LastSkill.skillTable == null || m_character.LastSkill.skillTable.ReleaseType != 3
                    || !m_character.LastSkill.IsRunning)
            {
                PlayMoveAnimation();
            }
            else
            {
                m_character.LastSkill.Update(Time.deltaTime);
            }

            m_moveTarget.y = m_trans.position.y;
            m_moveDirection = m_moveTarget - m_trans.position;

            // Speed is recomputed every frame as key 26 * 7 / 1000, so 1000 gives 7 units per
            // second, and the value is pushed to the agent as well.
            float sqrDistence = m_moveDirection.sqrMagnitude;
            m_tempSpeed = m_character.CharacterAttribute.AttrMap[26] * 7 / 1000f;
            m_characterNavMeshAgent.speed = m_character.CharacterAttribute.AttrMap[26] * 7 / 1000f;

            float curSpeed = m_tempSpeed * Time.deltaTime;
            if (m_moveDirection.x != 0 || m_moveDirection.z != 0)
            {
                Quaternion toRotation = Quaternion.LookRotation(m_moveDirection);
                // The turn factor is the remaining angle in degrees times deltaTime, capped at 1.
                // A 30 degree gap at 0.016 s gives 0.48, and any gap of 62.5 degrees or more at
                // that frame time turns fully in one frame.
                float angle = Quaternion.Angle(m_trans.rotation, toRotation) * Time.deltaTime;
                if (angle > 1)
                {
                    angle = 1;
                }
                m_trans.rotation = Quaternion.Slerp(m_trans.rotation, toRotation, angle);
            }
            //自动寻路中断处理
            if (m_tempSpeed <= 0)
            {
                // A speed of zero or less cancels the run through StopMove; the rest of this
                // Update still runs for the current frame.
                m_character.StopMove();
            }
            if (m_moveDirection == Vector3.zero)
                return;

            // Arrival is when the remaining distance fits within one frame's step; at 7 units per
            // second and 0.02 s that is 0.14 units. The agent is turned to face the move
            // direction, and the state switches to Idle unless a moving ReleaseType 3 skill is
            // still running.
            if (sqrDistence <= curSpeed * curSpeed)
            {
                m_moveDelta.y = -10;
                if (m_characterNavMeshAgent != null)
                {
                    m_characterNavMeshAgent.transform.forward = m_moveDirection;
                }
                if (m_character.LastSkill == null || m_character.LastSkill.skillTable == null || m_character.LastSkill.skillTable.ReleaseType != 3
                    || !m_character.LastSkill.IsRunning)
                {
                    m_character.SwitchToState(ActStateType.Idle);
                }

            }
            else
            {
                // Otherwise the step is speed * dt along the move direction, with a fixed y of
                // -10. Enemies and auto-fighting heroes hand m_moveTarget to the agent's
                // pathfinding. A manually controlled hero is pushed by Move with this delta, and
                // an existing path is only resumed.
                m_moveDelta = m_tempSpeed * m_moveDirection.normalized * Time.deltaTime;
                m_moveDelta.y = -10;
                if (m_character.playType == PlayType.Enemy)
                {
                    if (m_characterNavMeshAgent.isActiveAndEnabled)
                    {
                        m_characterNavMeshAgent.Resume();
                        m_characterNavMeshAgent.SetDestination(m_moveTarget);
                    }
                }
                else
                {
                    if (m_characterNavMeshAgent != null)
                    {
                        if (Player.Instance.IsAutoFight)
                        {
                            if (m_characterNavMeshAgent.isActiveAndEnabled)
                            {
                                m_characterNavMeshAgent.SetDestination(m_moveTarget);
                                m_characterNavMeshAgent.Resume();
                            }
                        }
                        else
                        {
                            if (m_characterNavMeshAgent.isActiveAndEnabled)
                            {
                                if (m_characterNavMeshAgent.hasPath)
                                {
                                    m_characterNavMeshAgent.Resume();
                                }
                                m_characterNavMeshAgent.Move(m_moveDelta);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the character's m_moveTarget through OnStopMove; the agent itself is not stopped
        /// here.
        /// </summary>
        public void Leave()
        {
            m_character.OnStopMove();
            m_speed = 0;
        }

        /// <summary>
        /// Refreshes the target and direction when a new destination arrives during Run, with args
        /// as in Enter. The run clip's speed is updated from key 26, but the clip is not restarted.
        /// </summary>
        public void Reset(params object[] args)
        {
            m_moveTarget = m_character.m_moveTarget;
            m_moveTarget.y = m_trans.position.y;
            m_moveDirection = m_moveTarget - m_trans.position;
            m_moveDirection.y = 0;
            m_rotantSpeed = m_character.m_rotateSpeed;
            m_frame = 0;
            m_speed = 0;
            if (args.Length > 0)
            {
                m_speed = (float)args[0];
            }
            if (!m_character.CharacterAttribute.AttrMap.ContainsKey(26))
                return;
            float curSpeed = (m_character.CharacterAttribute.AttrMap[26] * 7 * 0.001f) / 7;
            m_character.m_animation[CharacterBase.HERO_BATTLE_RUN_ANIM].speed = curSpeed;
        }
    }

    /// <summary>
    /// Runs the character's current skill: plays its clip, freezes the clip for the skill's pause
    /// time when the pause callback fires, and chains queued combo skills through the character's
    /// Attack.
    /// </summary>
    public class AttackState : ISingleState
    {
        private int attackID = 1;
        private NavMeshAgent m_characterNavMeshAgent;
        private Skill m_currentSkill;
        private bool m_pauseAttack;
        private CharacterBase m_character;
        private Vector3 m_moveDirection;
        private Vector3 m_moveDelta;
        private Vector3 m_moveTarget;
        protected float m_speed;
        private float animLength;
        private int m_nextSkillID;
        private bool isHit = false;
        public AttackState(CharacterBase charater)
        {
            m_character = charater;
            if (charater != null)
            {
                m_characterNavMeshAgent = charater.CatchedTrans.GetComponent<NavMeshAgent>();
            }
        }

        /// <summary>
        /// Timer callback scheduled near the end of the skill clip. In the Charge phase it loops
        /// the clip named AnimName plus "_ready"; in the Discharge phase it falls back to looping
        /// the idle clip.
        /// </summary>
        private void AnimationEndNotify()
        {
            if (m_currentSkill.Phase == SkillPhase.Charge)
            {
                m_character.PlayLoopAnimation(m_currentSkill.SkillAttr.AnimName + "_ready", 0.3f);
            }
            else if (m_currentSkill.Phase == SkillPhase.Discharge)
            {
                m_character.PlayAnimation(CharacterBase.HERO_TOWN_IDLE_ANIM, 0.3f, true, null, 0, false, 0, 0);
            }
        }

        /// <summary>
        /// When the skill enters Discharge, its clip is replayed once with no cross-fade, and the
        /// end callback is set 30% of the clip before the end.
        /// </summary>
        private void SkillPhaseChange(SkillPhase phase)
        {
            if (phase == SkillPhase.Discharge)
            {
                m_character.PlayNormalAnimation(m_currentSkill.SkillAttr.AnimName, new TimerCallBack(AnimationEndNotify), -0.3f, false, 0f);
            }
        }
        /// <summary>
        /// Registered with the skill as its pause callback. Only skills with a non-zero
        /// PauseAniTime freeze; isHit records the freeze so Leave can cancel it.
        /// </summary>
        void SetPauseState()
        {
            if (m_character != null && m_currentSkill.SkillAttr.PauseAniTime != 0)
            {
                AnimationState currentState = m_character.Appearance.GetComponent<Animation>()[m_currentSkill.SkillAttr.AnimName];
                if (currentState != null)
                {
                    m_pauseAttack = true;
                    StopAnim();
                }
                isHit = true;
            }
        }
        void PauseAnim(bool state)
        {
            TimerManager.StartPauseTimer(new TimerCallBack(AnimationEndNotify), state);
        }
        /// <summary>
        /// Freezes the clip at speed 0 and schedules StartAnim after PauseAniTime seconds. It also
        /// pauses the AnimationEndNotify timer and the skill's effects. While frozen, Update
        /// returns early, so the skill does not advance either.
        /// </summary>
        void StopAnim()
        {
            AnimationState currentState = m_character.Appearance.GetComponent<Animation>()[m_currentSkill.SkillAttr.AnimName];
            currentState.speed = 0;
            TimerManager.StartTimer(new TimerCallBack(StartAnim), m_currentSkill.SkillAttr.PauseAniTime);
            PauseAnim(true);
            m_currentSkill.SetEffectState(true);
        }
        /// <summary>
        /// Reverses StopAnim: clears the pause flag, resumes the end-notify timer and effects, and
        /// restores clip speed 1.
        /// </summary>
        void StartAnim()
        {
            m_pauseAttack = false;
            PauseAnim(false);
            m_currentSkill.SetEffectState(false);
            if (m_currentSkill != null)
            {
                AnimationState currentState = m_character.Appearance.GetComponent<Animation>()[m_currentSkill.SkillAttr.AnimName];
                currentState.speed = 1;
            }
        }

        /// <summary>
        /// For the player's current hero, if the joystick is held, the facing snaps to the stick
        /// direction before the skill starts.
        /// </summary>
        public void Enter(params object[] args)
        {
            m_pauseAttack = false;
            if (Player.Instance.CurHero.RoleID == m_character.RoleID && JoyStick.Instance.Pressed)
            {
                m_character.CatchedTrans.forward = JoyStick.Instance.MoveDirection.normalized;
            }
            m_currentSkill = m_character.m_currentSkill;
            m_nextSkillID = 0;
            if (m_currentSkill != null)
            {
                m_currentSkill.Reset();
                m_currentSkill.Start();
                string aniName = m_currentSkill.SkillAttr.AnimName;
                if (!string.IsNullOrEmpty(aniName))
                {
                    bool isLoop = m_currentSkill.SkillAttr.IsAnimLoop;
                    // Uses a cross-fade of 0 and an absolute offset of -0.3 s, so
                    // AnimationEndNotify fires 0.3 s before the clip ends, or halfway through
                    // clips shorter than 0.6 s. A SkillAttr.RunTime shorter than the clip speeds
                    // the clip up to fit.
                    animLength = m_character.PlayAnimation(aniName, 0, isLoop, new TimerCallBack(AnimationEndNotify), -0.3f, true, m_currentSkill.SkillAttr.RunTime, 0);
                    // A skill without its own RunTime takes the played clip length, for example
                    // 1.2 s.
                    if (m_currentSkill.RunTime <= 0)
                    {
                        m_currentSkill.RunTime = animLength;
                    }
                }
                if (m_currentSkill.skillTable != null)
                {
                    // ReleaseType 3 skills keep running after Attack is left. Table entry [3,2] is
                    // opened for their RunTime and then closed again by
                    // ReturnChanageStateAttackToRun.
                    if (m_currentSkill.skillTable.ReleaseType == 3)
                    {
                        m_localStateTransition[3, 2] = 1;
                        TimerManager.StartTimer(new TimerCallBack(ReturnChanageStateAttackToRun), m_currentSkill.RunTime);
                    }
                }
                m_currentSkill.RegisterPhaseChangeDelegate(SkillPhaseChange);
                m_currentSkill.RegisterPauseAniDelegate(SetPauseState);

                m_speed = m_currentSkill.SkillAttr.IsManualMove ? m_currentSkill.SkillAttr.ManualMoveSpeed : 0f;
                m_moveTarget = m_currentSkill.GetMoveCurveEndPos();
            }
        }

        private void ChanageStateAttackToRun()
        {
            m_localStateTransition[3, 2] = 1;
        }
        /// <summary>
        /// Timer callback that closes [3,2] and marks the LastSkill of the player's current hero,
        /// which is not necessarily this character, as no longer running. This ends the Run and
        /// BeHit states' calls to that skill's Update.
        /// </summary>
        private void ReturnChanageStateAttackToRun()
        {
            m_localStateTransition[3, 2] = 0;
            Player.Instance.CurHero.LastSkill.IsRunning = false;
        }

        private void ResetNextState()
        {
            if (isHit)
            {
                TimerManager.StopTimer(new TimerCallBack(StartAnim));
                TimerManager.StopTimer(new TimerCallBack(StopAnim));
                StartAnim();
                isHit = false;
                if (m_currentSkill != null)
                {
                    m_currentSkill.SetEffectState(false);
                }
            }
        }
        /// <summary>
        /// Does nothing while frozen. Otherwise the skill is updated first; then death takes
        /// priority, then a queued combo, then the end of the skill, which returns to Idle.
        /// </summary>
        public void Update()
        {
            if (m_pauseAttack)
                return;
            if (m_currentSkill != null)
            {
                m_currentSkill.Update(Time.deltaTime);

                if (m_character.Dead)
                {
                    m_character.SwitchToState(ActStateType.Empty);
                    m_character.SwitchToState(ActStateType.Dead);
                    return;
                }
                // Combo: when the skill allows merging and an ID is queued, the state switches to
                // Empty and then calls the character's Attack with the next skill, going to Idle
                // if that fails. A missing table row or a non-zero isChangeSkill leaves the
                // character in Empty.
                if (m_currentSkill.CanMergeNextSkill() && m_nextSkillID > 0)
                {
                    int nextSkillID = m_nextSkillID;
                    //当前技能还未结束,并且一个攻击周期已经完成
                    m_character.SwitchToState(ActStateType.Empty);
                    SkillTable skillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, nextSkillID);
                    if (skillTable != null && skillTable.isChangeSkill == 0)
                    {
                        if (!m_character.Attack(nextSkillID))
                        {
                            m_character.SwitchToState(ActStateType.Idle);
                        }
                    }
                }
                if (m_currentSkill != null && !m_currentSkill.IsRunning)
                {
                    m_character.SwitchToState(ActStateType.Idle);
                }
            }
            else
            {
                // Without a skill, the state resolves a queued combo or returns to Idle on its
                // first frame.
                if (m_character.Dead)
                {

                    m_character.SwitchToState(ActStateType.Empty);
                    m_character.SwitchToState(ActStateType.Dead);
                    return;
                }
                if (m_nextSkillID > 0)
                {
                    int nextSkillID = m_nextSkillID;
                    //当前技能还未结束,并且一个攻击周期已经完成
                    m_character.SwitchToState(ActStateType.Empty);
                    SkillTable skillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, nextSkillID);
                    if (skillTable != null && skillTable.isChangeSkill == 0)
                    {
                        if (!m_character.Attack(nextSkillID))
                        {
                            m_character.SwitchToState(ActStateType.Idle);
                        }
                    }
                }
                else
                {
                    m_character.SwitchToState(ActStateType.Idle);
                }
            }
        }

        /// <summary>
        /// ReleaseType 3 skills are neither stopped nor cleared, so they can keep running while
        /// moving. Other skills are stopped, a pending freeze is cancelled, and for heroes the
        /// character's current skill is cleared so the next Attack starts a skill instead of
        /// queueing it. A skill without a skillTable is not stopped here.
        /// </summary>
        public void Leave()
        {
            if (m_currentSkill != null)
            {
                if (m_currentSkill.skillTable != null && m_currentSkill.skillTable.ReleaseType != 3)
                {
                    m_currentSkill.Stop();
                }
                if (isHit)
                {
                    TimerManager.StopTimer(new TimerCallBack(StartAnim));
                    TimerManager.StopTimer(new TimerCallBack(StopAnim));
                    isHit = false;
                    m_currentSkill.SetEffectState(false);
                }
            }
            if (m_character.RoleType == CharacterType.Hero && m_character.m_currentSkill != null && m_character.m_currentSkill.skillTable != null && m_character.m_currentSkill.skillTable.ReleaseType != 3)
            {
                m_character.m_currentSkill = null;
            }
            m_nextSkillID = 0;
            TimerManager.StopTimer(new TimerCallBack(AnimationEndNotify));
        }

        /// <summary>
        /// Takes the combo ID the character's Attack queued while this state was active, moving it
        /// from the character into the state.
        /// </summary>
        public void Reset(params object[] args)
        {
            m_pauseAttack = false;
            m_nextSkillID = m_character.m_nextSkillID;
            m_character.m_nextSkillID = 0;
        }


    }

    /// <summary>
    /// Hit reaction. It plays a hit, down or dizzy clip and slides the body along m_hitDir over the
    /// bullet's HitDistance at HitForce units per second, with a gravity arc. Once the slide is
    /// done and the clip has ended, it picks the next state by clip name.
    /// </summary>
    public class BeHitState : ISingleState
    {
        /// <summary>
        /// Values match the int nextStateType from ConfirmBeHitType, which is the bullet's HitType.
        /// A value of 0 means no reaction and never reaches this state.
        /// </summary>
        public enum BeHitType
        {
            Normal = 1,
            HitBack = 2,
            HitDowm = 3,
            Vertigo = 4,
            deal = 5
        }

        private CharacterBase m_character;

        private BeHitType m_hitType = BeHitType.Normal;
        private BeHitType m_lastHitType = BeHitType.Normal;

        private Vector3 m_startPos;
        private Vector3 m_bulletPos;
        private Vector3 m_hitDir = Vector3.zero;
        private Effect m_beHitEffect;
        private string m_aniName = HERO_HIT_ANIM;
        private EffectAttr m_effectAttr;
        private float distance;
        private float m_curDis = 0;
        private float m_movev;
        /// <summary>
        /// Vertical motion uses a fixed gravity of 20, and m_floatv is the current upward speed.
        /// While launched (m_hitfly), m_floorHeight and m_flyHeight track the launch floor and the
        /// height above it.
        /// </summary>
        private float m_gravity = 20;
        private float m_floatv = 0;
        public bool pullState = false;
        private Vector3 m_target;
        private bool m_playAnimEnd;
        private bool m_hitfly;
        private float m_floorHeight = 0;
        private float m_flyHeight = 0;
        private bool m_canflyhit = false;
        private Vector3 m_curPos;
        public BeHitState(CharacterBase character)
        {
            m_character = character;
        }

        private void AnimationOver()
        {
            m_playAnimEnd = true;
        }

        /// <summary>
        /// args come from CharacterBase.BeHit as BulletAttr, Vector3, float and int, and each cast
        /// needs exactly those boxed types.
        /// </summary>
        public void Enter(params object[] args)
        {
            BulletAttr attr = args[0] as BulletAttr;
            Vector3 pos = (Vector3)args[1];
            float height = (float)args[2];
            if (m_effectAttr == null)
            {
                m_effectAttr = new EffectAttr();
            }

            Init(attr, pos, height);
            m_hitType = (BeHitType)(int)args[3];
            m_lastHitType = m_hitType;
            m_curDis = 0;
            m_curPos = m_character.CatchedTrans.position;
            // The target is position + distance * direction; for HitDistance 2 and a HitType other
            // than 4, that is 2 units behind the body's facing.
            m_target = m_curPos + distance * m_hitDir;

            float sustainTime = distance / m_movev;
            // Normal hits do not slide (distance 0). HitBack slides with the hit clip, and HitDowm
            // plays the down clip. Vertigo loops the dizzy clip; PlayAnimation schedules no timer
            // for looping clips, so AnimationOver is not set by that call.
            if (m_hitType == BeHitType.Normal)
            {
                distance = 0;
                m_target = Vector3.zero;
                m_aniName = HERO_HIT_ANIM;
                m_character.PlayNormalAnimation(HERO_HIT_ANIM, new TimerCallBack(AnimationOver), 0, false, 0.3f);
            }
            else if (m_hitType == BeHitType.HitBack)
            {
                m_aniName = HERO_HIT_ANIM;
                m_character.PlayNormalAnimation(HERO_HIT_ANIM, new TimerCallBack(AnimationOver), 0, false, 0.3f);
            }
            else if (m_hitType == BeHitType.HitDowm)
            {
                m_aniName = HERO_DIE_ANIM;
                m_character.PlayNormalAnimation(HERO_DIE_ANIM, new TimerCallBack(AnimationOver), 0, false, 0.3f);
            }
            else if (m_hitType == BeHitType.Vertigo)
            {
                m_aniName = HERO_DIZZY_ANIM;
                m_character.PlayLoopAnimation(HERO_DIZZY_ANIM, 0, true, new TimerCallBack(AnimationOver));
            }
        }

        public void Update()
        {
            // A moving ReleaseType 3 skill keeps being updated while the character reacts.
            if (m_character.LastSkill != null && m_character.LastSkill.skillTable != null && m_character.LastSkill.skillTable.ReleaseType == 3
               && m_character.LastSkill.IsRunning)
            {
                m_character.LastSkill.Update(Time.deltaTime);
            }

            // Death ends the reaction at once, except while the body is airborne (m_hitfly).
            if (m_character.Dead && !m_hitfly)
            {
                m_character.SwitchToState(ActStateType.Empty);
                m_character.SwitchToState(ActStateType.Dead);
                return;
            }
            // Each slide step is dir * HitForce * dt. At 10 units per second and 0.02 s it moves
            // 0.2, so a 2 unit slide takes 10 frames. Upward speed drops by gravity * dt each
            // frame and adds floatv * dt vertically.
            if (m_curDis < distance)
            {
                Vector3 moveDelta = m_hitDir * m_movev * Time.deltaTime;
                m_floatv -= m_gravity * Time.deltaTime;
                // The last partial step goes exactly to m_target horizontally instead of
                // overshooting, and it marks the slide finished.
                if (distance - m_curDis < moveDelta.magnitude)
                {
                    Vector3 moveFinalDelta = m_target - m_curPos;
                    moveFinalDelta.y = m_floatv * Time.deltaTime;
                    Vector3 moveDeltaCur = moveFinalDelta;
                    m_startPos = m_startPos + moveDeltaCur;
                    moveDeltaCur.y = moveFinalDelta.y;
                    // Steps go through the agent's Move. OpenNavMeshAgent enables the agent only a
                    // frame later, so a step moves the body only if the agent is already active.
                    m_character.OpenNavMeshAgent();
                    if (m_character.CharacterNavMeshAgent.isActiveAndEnabled)
                    {
                        m_character.CharacterNavMeshAgent.Move(moveFinalDelta);
                    }
                    m_curDis = distance;
                }
                else
                {
                    m_curDis += moveDelta.magnitude;
                    m_curPos += moveDelta;
                    moveDelta.y += m_floatv * Time.deltaTime;
                    m_character.OpenNavMeshAgent();
                    if (m_character.CharacterNavMeshAgent.isActiveAndEnabled)
                    {
                        m_character.CharacterNavMeshAgent.Move(moveDelta);
                    }
                }
            }
            else if (m_playAnimEnd)
            {
                // After the slide, the state waits for AnimationOver before choosing the next
                // state.
                GotoNextState();
            }
        }

        /// <summary>
        /// Resets every per-hit field so the next Enter starts clean. It also clears
        /// m_canChangeState, resumes the agent and cancels a pending AnimationOver.
        /// </summary>
        public void Leave()
        {
            if (m_beHitEffect != null)
            {
                GameObject.Destroy(m_beHitEffect.CatchedGo);
            }
            m_character.m_canChangeState = false;
            m_aniName = HERO_HIT_ANIM;
            m_hitfly = false;
            m_beHitEffect = null;
            m_curDis = 0;
            pullState = false;
            m_floorHeight = 0;
            m_flyHeight = 0;
            m_playAnimEnd = false;
            m_character.StartNavMeshAgent();
            TimerManager.StopTimer(new TimerCallBack(AnimationOver));
        }

        /// <summary>
        /// Handles a new hit during the reaction. Bullets with zero HitDistance or HitForce are
        /// ignored entirely, and the current reaction continues unchanged. Otherwise the slide
        /// restarts from the current position toward a new target.
        /// </summary>
        public void Reset(params object[] args)
        {
            BulletAttr attr = args[0] as BulletAttr;
            if (attr.HitDistance == 0 || attr.HitForce == 0)
            {
                return;
            }
            Vector3 pos = (Vector3)args[1];
            float height = (float)args[2];
            Init(attr, pos, height);
            m_hitType = (BeHitType)(int)args[3];
            if (m_beHitEffect != null)
            {
                GameObject.Destroy(m_beHitEffect.CatchedGo);
            }
            m_beHitEffect = null;
            // While already launched, m_flyHeight records how far above the launch floor the body
            // is now.
            if (m_hitfly)
            {
                m_flyHeight = m_character.CatchedTrans.position.y - m_floorHeight;
            }
            m_curDis = 0;
            m_curPos = m_character.CatchedTrans.position;
            m_target = m_curPos + m_hitDir * distance;
            // sustainTime is the slide duration, and maxHeight is how far a body falls in that
            // time under gravity 20. Distance 4 at force 8 gives 0.5 s and a fall of 2.5.
            float sustainTime = distance / m_movev;
            float maxHeight = m_gravity * sustainTime * sustainTime / 2;
            if (m_hitType != BeHitType.HitDowm)
            {
                // Already airborne: the new upward speed comes from the current height h and the
                // slide time t. It is 2h/t - g*t when a free fall over t would drop further than
                // h, and -2h/t - g*t otherwise.
                if (m_hitfly && m_flyHeight > 0)
                {
                    if (maxHeight > m_flyHeight)
                    {
                        m_floatv = 2 * m_flyHeight / sustainTime - m_gravity * sustainTime;
                    }
                    else
                    {
                        m_floatv = -2 * m_flyHeight / sustainTime - m_gravity * sustainTime;
                    }

                }
                else if (m_hitType == BeHitType.Normal || m_hitType == BeHitType.HitBack)
                {

                    // A light hit on a body that is down keeps the down clip name, so
                    // GotoNextState still sends it to StandUP. Otherwise the hit clip restarts,
                    // unless the stored clip name is already the down clip.
                    if (m_lastHitType != BeHitType.HitDowm)
                    {
                        if (m_aniName != HERO_DIE_ANIM)
                        {
                            m_character.PlayNormalAnimation(m_aniName, new TimerCallBack(AnimationOver), 0, false, 0.3f);
                        }
                    }
                    else if (m_lastHitType == BeHitType.HitDowm)
                    {
                        m_aniName = HERO_DIE_ANIM;
                    }
                }
            }
            else if (m_hitType == BeHitType.HitDowm)
            {
                if (m_hitfly && m_flyHeight > 0)
                {
                    if (maxHeight > m_flyHeight)
                    {
                        m_floatv = 2 * m_flyHeight / sustainTime - m_gravity * sustainTime;
                    }
                    else
                    {
                        m_floatv = -2 * m_flyHeight / sustainTime - m_gravity * sustainTime;
                    }
                }
                else
                {
                    // From the ground, a knock-down launches with v = g*t/2, which in continuous
                    // terms lands back at launch height after t. For 0.5 s that is 5 units per
                    // second, with a peak of 5 squared / (2 * 20) = 0.625. The floor height is
                    // recorded for later hits in the air.
                    m_floatv = m_gravity / 2 * sustainTime;
                    m_hitfly = true;
                    m_floorHeight = m_character.CatchedTrans.position.y;
                }
                m_aniName = HERO_DIE_ANIM;
                // The down clip starts only when the previous hit was not already a knock-down, so
                // repeated knock-downs do not restart it.
                if (m_lastHitType != BeHitType.HitDowm)
                {
                    m_character.PlayNormalAnimation(HERO_DIE_ANIM, new TimerCallBack(AnimationOver), 0, false, 0.3f);
                }
            }



            // Both recorded types become the new hit's type, so the next Reset compares against
            // this hit.
            m_hitType = (BeHitType)(int)args[3];
            m_lastHitType = (BeHitType)(int)args[3];
        }

        /// <summary>
        /// Picks the next state from the clip name stored for this hit. The hit clip leads to Dead
        /// if the character is dead and to Idle otherwise; the down clip leads to StandUP, and the
        /// dizzy clip to Idle. Any other name leaves the state in place.
        /// </summary>
        private void GotoNextState()
        {
            if (m_aniName == HERO_HIT_ANIM)
            {
                if (m_character.Dead)
                {
                    m_character.SwitchToState(ActStateType.Dead);
                    return;
                }
                m_character.SwitchToState(ActStateType.Idle);
            }
            else if (m_aniName == HERO_DIE_ANIM)
            {
                m_character.SwitchToState(ActStateType.StandUP);
            }
            else if (m_aniName == HERO_DIZZY_ANIM)
            {
                m_character.SwitchToState(ActStateType.Idle);
            }
        }

        /// <summary>
        /// HitType 4 pushes along the body's facing, and every other type pushes opposite to it.
        /// For bullets with IsBulletDir, ConfirmBehitDir has made that opposite direction the
        /// bullet's flight direction. The direction is flattened and normalised, and zero HitForce
        /// means no slide. The clip name is reset to the hit clip, which Enter and Reset may then
        /// replace.
        /// </summary>
        private void Init(BulletAttr bullet, Vector3 bulletPos, float height)
        {
            m_aniName = CharacterBase.HERO_HIT_ANIM;
            m_startPos = m_character.CatchedTrans.position;
            m_bulletPos = bulletPos;
            m_hitDir = bullet.HitType == 4 ? m_character.CatchedTrans.forward : -m_character.CatchedTrans.forward;
            m_hitDir.y = 0;
            m_hitDir = m_hitDir.normalized;
            m_movev = bullet.HitForce;
            distance = bullet.HitDistance;
            if (m_movev == 0)
            {
                distance = 0;
            }
            if (bullet.HitType == 0)
            {
                m_character.m_canChangeState = true;
            }
            else
            {
                m_character.m_canChangeState = false;
            }
        }
    }

    /// <summary>
    /// Plays the down clip once with no cross-fade and runs the character's DieFinish when it ends;
    /// leaving the state first cancels that callback.
    /// </summary>
    public class DieState : ISingleState
    {
        protected CharacterBase m_character;
        public DieState(CharacterBase character)
        {
            m_character = character;
        }

        public void Enter(params object[] args)
        {
            m_character.PlayNormalAnimation(CharacterBase.HERO_DIE_ANIM, new TimerCallBack(m_character.DieFinish), 0, false, 0);

        }

        public void Update()
        {
        }

        public void Leave()
        {
            TimerManager.StopTimer(new TimerCallBack(m_character.DieFinish));
        }

        public void Reset(params object[] args)
        {

        }
    }

    /// <summary>
    /// Plays the down clip and then goes to StandUP; Reset restarts the clip and its timer.
    /// </summary>
    public class FallDownState : ISingleState
    {
        protected CharacterBase m_character;
        public FallDownState(CharacterBase character)
        {
            m_character = character;
        }

        protected void FallDown()
        {
            m_character.SwitchToState(ActStateType.StandUP);
        }

        public void Enter(params object[] args)
        {
            m_character.PlayNormalAnimation(CharacterBase.HERO_DIE_ANIM, new TimerCallBack(FallDown), 0, false, 0.3f);
        }

        public void Update()
        {
        }

        public void Leave()
        {
            TimerManager.StopTimer(new TimerCallBack(FallDown));
        }

        public void Reset(params object[] args)
        {
            TimerManager.StopTimer(new TimerCallBack(FallDown));
            m_character.PlayNormalAnimation(CharacterBase.HERO_DIE_ANIM, new TimerCallBack(FallDown), 0, false, 0.3f);
        }
    }

    /// <summary>
    /// Plays the stand-up clip and moves the body by X/Z curves loaded per model through
    /// ModelResInfo.MoveId. The clip's end callback fires 30% of the clip before the end and
    /// returns to Idle.
    /// </summary>
    public class StandUPState : ISingleState
    {
        protected CharacterBase m_character;
        public ShiftBaseAnim m_shiftClipAn = null;
        public float time = 0;
        public Vector3 m_position = Vector3.zero;
        public Vector3 m_lastCurevePos = Vector3.zero;
        private bool m_startStandUp = false;
        public StandUPState(CharacterBase character)
        {
            m_character = character;
        }

        protected void StandUpEnd()
        {
            m_character.SwitchToState(ActStateType.Idle);
        }

        public void Enter(params object[] args)
        {
            m_character.PlayNormalAnimation(CharacterBase.HERO_STAND_UP_ANIM, new TimerCallBack(StandUpEnd), -0.3f, false, 0.3f);
            // ModelResInfo must be set. The curves are first sampled at time 0, so later frames
            // apply only the change since the previous sample.
            m_shiftClipAn = ResourceMgr.LoadConfigData(ConfigResType.ShiftClip, m_character.ModelResInfo.MoveId) as ShiftBaseAnim;
            if (m_shiftClipAn != null)
            {
                float curveX = m_shiftClipAn.CurveX == null ? 0 : m_shiftClipAn.CurveX.Evaluate(0);
                float curveY = m_shiftClipAn.CurveY == null ? 0 : m_shiftClipAn.CurveY.Evaluate(0);
                float curveZ = m_shiftClipAn.CurveZ == null ? 0 : m_shiftClipAn.CurveZ.Evaluate(0);
                m_lastCurevePos = new Vector3(curveX, curveY, curveZ);
                m_startStandUp = true;
            }
        }

        public void Update()
        {
            // The curve displacement is applied only while the player's current hero is at least 3
            // units away.
            if (m_startStandUp && m_shiftClipAn != null
               && GameCommon.Instance.GetDistance(Player.Instance.CurHero.CatchedTrans.position, m_character.CatchedTrans.position) >= 3)
            {
                time += Time.deltaTime;
                bool isUpdate = false;
                if (m_shiftClipAn.CurveX != null)
                {
                    float nextCurevePos = m_shiftClipAn.CurveX.Evaluate(time);
                    m_position.x = nextCurevePos - m_lastCurevePos.x;
                    m_lastCurevePos.x = nextCurevePos;
                    isUpdate = true;
                }
                else
                {
                    m_position.z = 0;
                }
                m_position.y = 0;
                if (m_shiftClipAn.CurveZ != null)
                {
                    float nextCurevePos = m_shiftClipAn.CurveZ.Evaluate(time);
                    m_position.z = nextCurevePos - m_lastCurevePos.z;
                    m_lastCurevePos.z = nextCurevePos;
                    isUpdate = true;
                }
                else
                {
                    m_position.z = 0;
                }
                // Only the size of the X/Z change is used, applied along the body's forward, so
                // the body moves forward whatever the sign of the curves. A change of (0.03, 0,
                // 0.04) moves it 0.05 forward.
                if (isUpdate && m_position != Vector3.zero)
                {
                    Vector3 forward = m_character.CatchedTrans.forward;
                    float length = m_position.magnitude;
                    m_character.CatchedTrans.localPosition = m_character.CatchedTrans.localPosition + forward * length;
                }
            }
        }

        public void Leave()
        {
            TimerManager.StopTimer(new TimerCallBack(StandUpEnd));
            m_startStandUp = false;
            time = 0;
            m_shiftClipAn = null;
        }

        /// <summary>
        /// Restarts the clip and its timer but keeps the curve sampling time.
        /// </summary>
        public void Reset(params object[] args)
        {
            TimerManager.StopTimer(new TimerCallBack(StandUpEnd));
            m_character.PlayNormalAnimation(CharacterBase.HERO_STAND_UP_ANIM, new TimerCallBack(StandUpEnd), -0.3f, false, 0.3f);
        }
    }

    /// <summary>
    /// Dashes toward GameCoreController's TargetEnemy with an attached effect. It switches to
    /// Attack once the target is within 3 units of the player's current hero.
    /// </summary>
    public class SprintState : ISingleState
    {
        protected CharacterBase m_character;
        private Vector3 m_moveTarget = Vector3.zero;
        private Vector3 m_moveDelta;
        private float m_rotantSpeed = 2;
        private NavMeshAgent m_characterNavMeshAgent;
        private Vector3 m_moveDirection;
        private Transform m_trans;
        private int m_frame;
        private float m_speed;
        private float m_tempSpeed;
        private Effect m_effect;
        /// <summary>
        /// Effect ID for this state. The effect object is created on the first Enter and replayed
        /// on later entries.
        /// </summary>
        private int m_effectID = 8020001;

        public SprintState(CharacterBase character)
        {
            m_character = character;
            if (m_character != null)
            {
                m_characterNavMeshAgent = m_character.GetComponent<NavMeshAgent>();
                m_trans = m_character.CatchedTrans;
            }
        }

        /// <summary>
        /// Plays the sprint clip once with no end callback; PlayAnimation forces its speed to 5.
        /// </summary>
        void PlayMoveAnimation()
        {
            m_character.PlayNormalAnimation(CharacterBase.HERO_SPRINT_ANIM, null, -0.3f, false, 0.3f);
        }

        /// <summary>
        /// TargetEnemy must be set on entry. Speed comes from Player.m_sprintSpeed rather than from
        /// attributes.
        /// </summary>
        public void Enter(params object[] args)
        {
            m_tempSpeed = Player.Instance.m_sprintSpeed;
            m_moveTarget = GameCoreController.Instance.TargetEnemy.transform.position;
            m_moveTarget.y = m_trans.position.y;
            m_moveDirection = m_moveTarget - m_trans.position;
            m_moveDirection.y = 0;
            m_rotantSpeed = m_character.m_rotateSpeed;
            if (m_effect == null)
            {
                m_effect = Effect.CreateEffect(m_effectID, Vector3.up, Vector3.one, Vector3.zero, m_character.CatchedGo, true, true);
            }
            else
            {
                m_effect.Play();
            }
            PlayMoveAnimation();
        }

        public void Update()
        {
            if (GameCoreController.Instance.TargetEnemy == null)
            {
                m_character.SwitchToState(ActStateType.Idle);
                return;
            }
            m_moveTarget = GameCoreController.Instance.TargetEnemy.transform.position;
            m_moveTarget.y = m_trans.position.y;
            m_moveDirection = m_moveTarget - m_trans.position;
            if (m_moveDirection.x != 0 || m_moveDirection.z != 0)
            {
                Quaternion toRotation = Quaternion.LookRotation(m_moveDirection);
                // Turns five times slower than RunState: a 90 degree gap at 0.02 s gives 90 / 5 *
                // 0.02 = 0.36.
                float angle = Quaternion.Angle(m_trans.rotation, toRotation) / 5 * Time.deltaTime;
                if (angle > 1)
                {
                    angle = 1;
                }
                m_trans.rotation = Quaternion.Slerp(m_trans.rotation, toRotation, angle);
            }
            // The distance is measured between the target and the player's current hero, not this
            // character.
            if (GameCommon.Instance.GetDistance(GameCoreController.Instance.TargetEnemy.CatchedTrans.position, Player.Instance.CurHero.CatchedTrans.position) <= 3)
            {
                if (m_characterNavMeshAgent != null)
                {
                    m_characterNavMeshAgent.transform.forward = m_moveDirection;
                }
                m_character.SwitchToState(ActStateType.Attack);
                m_effect.Stop();

            }
            else
            {
                // The step is flat (y 0) and is applied through the agent's Move without
                // pathfinding.
                m_moveDelta = m_tempSpeed * m_moveDirection.normalized * Time.deltaTime;
                m_moveDelta.y = 0;
                if (m_characterNavMeshAgent != null)
                {
                    m_characterNavMeshAgent.Move(m_moveDelta);
                }
            }
        }

        public void Leave()
        {
            m_effect.Stop();
            m_character.OnStopMove();
            m_speed = 0;
        }

        /// <summary>
        /// Takes the target from m_moveTarget, but Update overwrites it from TargetEnemy on the
        /// next frame.
        /// </summary>
        public void Reset(params object[] args)
        {
            m_moveTarget = m_character.m_moveTarget;
            m_moveTarget.y = m_trans.position.y;
            m_moveDirection = m_moveTarget - m_trans.position;
            m_moveDirection.y = 0;
            m_rotantSpeed = m_character.m_rotateSpeed;
            m_frame = 0;
            m_speed = 0;
            if (args.Length > 0)
            {
                m_speed = (float)args[0];
            }
        }
    }

    /// <summary>
    /// Transformation state. While m_isPhantom is set, m_baseGo is the phantom body (PhantomResID),
    /// and m_baseGoBak, m_animationPhantom and m_appearanceBak hold the original body's objects
    /// until ChangePhantomBack swaps them back.
    /// </summary>
    private GameObject m_baseGoBak;
    protected bool m_isPhantom;
    private int m_phantomResID;
    public int PhantomResID
    {
        get { return m_phantomResID; }
        set { m_phantomResID = value; }
    }
    public GameObject BaseGoBak
    {
        get { return m_baseGoBak; }
        set { m_baseGoBak = value; }
    }
    private Animation m_animationPhantom;
    public Animation AnimationPhantom
    {
        get { return m_animationPhantom; }
        set
        {
            m_animationPhantom = value;
        }
    }
    public bool IsPhantom
    {
        get { return m_isPhantom; }
    }
    /// <summary>
    /// Model height that BeHitPointEffect uses to place hit effects; it is 2 unless a subclass
    /// overrides it.
    /// </summary>
    public virtual float Height
    {
        get { return 2; }
    }

    //UI
    public HUD Hud;

    /// <summary>
    /// While true, every NavMesh helper below returns without touching the agent or obstacle.
    /// </summary>
    public bool ISReleaseStrikeing = false;

    /// <summary>
    /// Faces the enemy only when a new skill actually starts; a queued combo makes Attack return
    /// false and leaves the facing alone.
    /// </summary>
    public void Attack(int skillID, Transform enemy)
    {
        if (Attack(skillID))
        {
            LookAt2D(enemy.position);
        }
    }

    /// <summary>
    /// One-shot callback scheduled most recently by PlayAnimation; it is cancelled if the same
    /// one-shot clip is restarted.
    /// </summary>
    private TimerCallBack m_currentTimerCbk;    //播放的当前timer回调

    /// <summary>
    /// Registers one instance of each state for this character and creates the buff manager. Init
    /// must run before any switch to these states.
    /// </summary>
    public override void Init()
    {
        m_characterNavMeshAgent = GetComponent<NavMeshAgent>();
        AddState(ActStateType.Idle, new IdleState(this));
        AddState(ActStateType.Run, new RunState(this));
        AddState(ActStateType.Attack, new AttackState(this));
        AddState(ActStateType.BeHit, new BeHitState(this));
        AddState(ActStateType.FallDown, new FallDownState(this));
        AddState(ActStateType.StandUP, new StandUPState(this));
        AddState(ActStateType.Dead, new DieState(this));
        AddState(ActStateType.sprint, new SprintState(this));
        m_bufferMgr = new BufferMgr(this);
        m_hitPointEffectAttr = new EffectAttr();
    }
    /// <summary>
    /// Prepares a pooled character for use. It makes sure an AudioSource exists, clears flags,
    /// takes a body from the CharacterFactory pool or instantiates its prefab, and parents the body
    /// with an identity transform. It then reads the hit box, layer and Animation from the body. If
    /// no body can be obtained, it returns early, still in Empty and with m_isDestroyed false;
    /// otherwise it enters Idle and calls OnShow one frame later.
    /// </summary>
    public virtual void ReInit()
    {
        m_characterAudioSource = GetComponent<AudioSource>();
        if (m_characterAudioSource == null)
        {
            m_characterAudioSource = CatchedGo.AddComponent<AudioSource>();
        }
        m_characterAudioSource.playOnAwake = false;
        m_isPhantom = false;
        m_loadFinish = false;
        m_isDestroyed = false;
        m_canChangeState = false;
        CatchedTrans.localEulerAngles = Vector3.zero;
        SwitchToState(ActStateType.Empty);
        m_baseGo = CharacterFactory.FindRoleBody(BaseResID);
        UnityEngine.Object prefab = null;

        // A pooled body already carries a CharacterAppearance, and a fresh instance gets one
        // added.
        if (m_baseGo == null)
        {
            prefab = ResourceMgr.LoadAsset(BaseResID, RegularResType.CharacterBase, false, true);
        }
        else
        {
            m_appearance = m_baseGo.GetComponent<CharacterAppearance>();
        }
        if (prefab != null)
        {
            m_baseGo = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
            m_appearance = m_baseGo.AddComponent<CharacterAppearance>();
        }
        if (m_baseGo != null)
        {
            m_baseGo.transform.parent = CatchedTrans;
            m_baseGo.transform.localScale = Vector3.one;
            m_baseGo.transform.localEulerAngles = Vector3.zero;
            m_baseGo.transform.localPosition = Vector3.zero;
            m_appearance.Init(this);
            m_characterHitBox = m_baseGo.GetComponent<BoxCollider>();
            m_baseGo.layer = CatchedGo.layer;
            m_animation = m_baseGo.GetComponent<Animation>();
        }
        else
        {
            return;
        }
        // Caches every Transform under the body, including the body root itself.
        m_bones = m_baseGo.GetComponentsInChildren<Transform>();
        SwitchToState(ActStateType.Idle);
        StartCoroutine(DelayFinishReinit());
    }

    /// <summary>
    /// Resumes the last clip if the Animation is not playing. Before the first start, it also
    /// derives the normal combo's first skill ID and reads that skill's attack distance.
    /// </summary>
    public override void OnShow()
    {
        if (m_currentAnim != null && m_animation != null && !m_animation.isPlaying)
        {
            m_animation.Play(m_currentAnim.name);
        }
        if (!IsStarted)
        {
            m_normalSkillID = BaseResID * 1000 + 6100001;
            SkillTable skillTable1 = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, m_normalSkillID);
            if (skillTable1 != null)
            {
                m_NormalAttackDistance = skillTable1.AttackDistance;
            }
        }


    }

    /// <summary>
    /// Tears down in order. It leaves the current state, stops the animation, coroutines and this
    /// object's timers, and returns the HUD and bodies to CharacterFactory. It then clears
    /// attributes and appearances, returns the root, and removes the character from
    /// GameCoreController. Setting m_isDestroyed makes later calls return at once.
    /// </summary>
    public override void OnDestruct()
    {
        if (m_isDestroyed)
        {
            return;
        }
        SwitchToState(ActStateType.Empty);
        if (m_animation != null)
        {
            m_animation.Stop();
        }
        m_animation = null;
        m_animationPhantom = null;
        m_currentAnim = null;

        StopAllCoroutines();
        TimerManager.StopAllTimerByTarget(this);
        CharacterFactory.RecycleHud(Hud == null ? null : Hud.CatchedGo);
        Hud = null;
        //回收
        if (m_isPhantom)
        {
            // A transformed character returns both bodies, each under its own resource ID.
            CharacterFactory.RecycleRoleBody(m_phantomResID, m_baseGo);
            CharacterFactory.RecycleRoleBody(BaseResID, m_baseGoBak);
        }
        else
        {
            CharacterFactory.RecycleRoleBody(BaseResID, m_baseGo);
        }

        m_baseGo = null;
        m_baseGoBak = null;
        m_isPhantom = false;

        if (m_attribute != null)
        {
            m_attribute.ClearAttrData();
        }

        if (m_appearance != null)
        {
            m_appearance.Destruct();
        }
        m_appearance = null;
        if (m_appearanceBak != null)
        {
            m_appearanceBak.Destruct();
        }
        m_appearanceBak = null;
        CharacterFactory.RecycleCharacterRoot(this);
        IsStarted = false;
        m_characterHitBox = null;
        m_isDestroyed = true;
        m_skillList.Clear();
        if (GameCoreController.Instance != null)
        {
            GameCoreController.Instance.RemoveCharacter(this);
        }
    }
    //取得技能列表
    public Dictionary<int, Skill> GetSkillList()
    {
        return m_skillList;
    }

    //变身
    public virtual void ChangePhantom(int resID, int modelID)
    {

    }
    //恢复变身前模型
    public void ChangePhantomBack()
    {
        // Only acts while the character is transformed.
        if (!m_isPhantom)
        {
            return;
        }
        if (m_appearance != null)
        {
            m_appearance.Destruct();
        }
        // The phantom body goes back to the pool before the saved original body, animation and
        // appearance are restored.
        CharacterFactory.RecycleRoleBody(m_phantomResID, m_baseGo);

        m_animation = m_animationPhantom;
        m_animationPhantom = null;
        m_baseGo = m_baseGoBak;
        m_appearance.SetShaderPart(Equipment.EQUIP_PART_NAME[EquipmentPart.Body], "Custom/DoubleSidedAdd Diffuse");
        m_appearance = m_appearanceBak;
        m_appearanceBak = null;
        if (m_baseGo != null)
        {
            m_baseGo.SetActive(true);
            // Agent height 2 and radius 0.8 are fixed here, whereas InitCharacterBehaviorTree
            // derives them from BoundSize.
            m_characterNavMeshAgent.height = 2;
            m_characterNavMeshAgent.radius = 0.8f;
            m_characterNavMeshAgent.autoRepath = false;
            m_characterNavMeshAgent.angularSpeed = 500;
            Vector3 tempBoundCenter = BoundCenter;
            if (tempBoundCenter.y < m_characterNavMeshAgent.radius)
            {
                tempBoundCenter.y = m_characterNavMeshAgent.radius;
            }
            tempBoundCenter.z = 0;
            tempBoundCenter.x = 0;
            int tempNum = Mathf.RoundToInt(Mathf.Max(BoundSize.x, BoundSize.z) * 0.5f);
            // Attribute key 9 selects an equip row whose modelresource gives the ModelResInfo used
            // by SetBoxMeshObstacle. Without the key, the previous ModelResInfo stays.
            if (m_attribute.AttrMap.ContainsKey(9))
            {
                EquipTable equipTable = TableManager.GetTableData((int)TableID.EquipTableID, m_attribute.AttrMap[9]) as EquipTable;
                modelResInfo = TableManager.GetTableData((int)TableID.ModelResTableID, equipTable.modelresource) as ModelResTable;
            }
            SetBoxMeshObstacle();

        }
        m_isPhantom = false;

        //切换技能
        m_normalSkillID = BaseResID * 1000 + 6100001;
        // Recomputes the normal combo for the original body. Here the table row must exist,
        // whereas OnShow checks it for null.
        SkillTable skillTable1 = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, m_normalSkillID);
        m_NormalAttackDistance = skillTable1.AttackDistance;
        SwitchToState(ActStateType.Idle);
        m_bufferMgr.RemovePhantomBatBuff();
        InitCharacterBehaviorTree();
    }

    public virtual void FinishPartNotify(string partName, GameObject partGO, CharacterAppearance.PartInfo partInfo)
    {
    }
    public virtual void RemovePartNotify(string partName)
    {
    }

    /// <summary>
    /// CharacterAppearanceNotify answers: no default part resources, bones cannot be swapped, and
    /// every part is shown.
    /// </summary>
    public bool DefaultResID(string partName, out int matID, out int meshID)
    {
        matID = 0;
        meshID = 0;
        return false;
    }
    public virtual string ProcessShaderEffect(string effectParams)
    {
        return effectParams;
    }

    public bool CanChangeBone()
    {
        return false;
    }

    public bool CanShow(string partName)
    {
        return true;
    }

    public int GetLayer()
    {
        return CatchedGo.layer;
    }

    /// <summary>
    /// Ticks buffs after the base state machine update. Nothing happens for buffs until Init
    /// creates the manager.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (m_bufferMgr == null)
            return;
        m_bufferMgr.Update(deltaTime);

    }
    /// <summary>
    /// Compares the target with the current position at y 0, so it refuses only a target equal to
    /// that flattened point; the same x/z at another height still runs. m_moveTarget is set before
    /// the switch because RunState.Enter reads it.
    /// </summary>
    public virtual bool RunToPosition(Vector3 target)
    {
        Vector3 p = CatchedTrans.position;
        p.y = 0;
        if (target - p == Vector3.zero)
        {
            return false;
        }
        m_moveTarget = target;
        if (SwitchToState(ActStateType.Run))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// From Run or Sprint, goes to Empty if this is a hero and the player's current hero is using a
    /// move skill, and to Idle otherwise. In every case the agent's path is dropped and the target
    /// cleared.
    /// </summary>
    public virtual void StopMove()
    {
        if (CurrentStateType == ActStateType.Run || CurrentStateType == ActStateType.sprint)
        {
            if (Player.Instance.CurHero.IsMoveSkillUsing && RoleType == CharacterType.Hero)
            {
                SwitchToState(ActStateType.Empty);
            }
            else
            {
                SwitchToState(ActStateType.Idle);
            }

        }
        StopNavMeshAgent();
        m_moveTarget = Vector3.zero;
    }

    public virtual void OnStopMove()
    {
        m_moveTarget = Vector3.zero;
    }

    /// <summary>
    /// Returns true only when a new skill starts. While a skill is current and allows a follow-up,
    /// the request is queued in m_nextSkillID and the Attack state is requested again so
    /// AttackState.Reset can pick it up; this path returns false even when the request is queued.
    /// Unknown IDs return false.
    /// </summary>
    public virtual bool Attack(int skillID)
    {

        if (m_currentSkill != null)
        {
            if (m_currentSkill.CanUseNextSkill())
            {
                m_nextSkillID = skillID;
            }
            else
            {
                return false;
            }
            if (!SwitchToState(ActStateType.Attack))
            {
                m_nextSkillID = 0;
            }
            return false;
        }
        Skill skill = null;
        m_skillList.TryGetValue(skillID, out skill);
        if (skill != null)
        {
            m_currentSkill = skill;
            m_lastSkill = m_currentSkill;
            if (SwitchToState(ActStateType.Attack))
            {
                StopNavMeshAgent();

                // A normal attack whose ID differs from the previous skill plays its sound at the
                // character's position. Other skills, and repeats of the same normal attack, play
                // through the character's AudioSource.
                if (m_currentSkill.skillTable != null && m_currentSkill.skillTable.IsNormalAttack == 1 && m_currentSkillID != skillID)
                {
                    AudioManager.PlaySound((AudioEnum)m_currentSkill.skillTable.SoundID, CatchedTrans, 1f);
                }
                else if (m_currentSkill.skillTable != null)
                {
                    AudioManager.PlaySound(m_characterAudioSource, (AudioEnum)m_currentSkill.skillTable.SoundID, false);
                }
                m_currentSkillID = skillID;
                return true;
            }
            else
            {
                // When the switch is refused, m_currentSkill is cleared but m_lastSkill keeps the
                // refused skill.
                m_currentSkill = null;
                return false;
            }
        }
        return false;
    }
    //死亡处理
    public virtual void Deading()
    {
        // Stops movement first, so any switch StopMove makes out of Run or Sprint happens before
        // Dead is entered.
        StopMove();
        m_dead = true;
        SwitchToState(ActStateType.Dead);
    }

    /// <summary>
    /// Runs when the death clip ends. It terminates and destroys every child Bullet and destroys
    /// every child Effect. Bullet-effect data is cleared per skill, skipping a bullet whose SkillID
    /// equals the one cleared just before, so only consecutive repeats are skipped.
    /// </summary>
    public virtual void DieFinish()
    {
        Bullet[] bullets = GetComponentsInChildren<Bullet>();
        Effect[] effects = GetComponentsInChildren<Effect>();
        int eID = 0;

        for (int i = 0; i < bullets.Length; i++)
        {
            bullets[i].Terminate();

            if (bullets[i].SkillID > 0 && bullets[i].SkillID != eID)
            {
                eID = bullets[i].SkillID;
                if (BulletEffectMgr.Instance != null)
                {
                    BulletEffectMgr.Instance.ClearDataByPid(RoleID, bullets[i].SkillID);
                }
            }

            if (bullets[i].gameObject != null)
            {
                UnityEngine.Object.Destroy(bullets[i].gameObject);
            }
        }
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].gameObject != null)
            {
                UnityEngine.Object.Destroy(effects[i].gameObject);
            }
        }
    }

    public virtual void AudioFinsh()
    {
        CharacterAudioSource.clip = null;
    }

    /// <summary>
    /// Reactivates a character. Both navigation components are turned off, the hit box on, the
    /// state set to Idle and animation culled by renderer visibility, and OnShow runs one frame
    /// later. m_animation and the hit box must already exist.
    /// </summary>
    public virtual void Spawn()
    {
        CharacterNavMeshAgent.enabled = false;
        CharacterNavMeshObstacle.enabled = false;
        SetHitBox(true);
        SwitchToState(ActStateType.Idle);
        m_animation.cullingType = AnimationCullingType.BasedOnRenderers;
        if (m_currentAnim != null && m_animation != null && !m_animation.isPlaying)
        {
            m_animation.Play(m_currentAnim.name);
        }
        CatchedGo.SetActive(true);
        StartCoroutine(DelayFinishReinit());
    }

    /// <summary>
    /// Entry point for a hit; the order of the steps below matters.
    /// </summary>
    public virtual bool BeHit(BulletAttr attr, Vector3 pos, float height, Vector3 bulletDir, CharacterBase attacker)
    {
        // Buffs are rolled first, so a buff this bullet adds is already visible to
        // ConfirmBeHitType's IsDizziness check.
        CanTriggerBuffer(attr, attacker);
        int nextStateType = ConfirmBeHitType(attr, attacker);

        BreakCurrentSkill();
        // Damage and the hit effect are skipped while the buff manager grants immunity, but the
        // reaction below still happens.
        if (!this.BufferMgr.IsFreeHarm())
        {
            BeHitPointEffect(attr, pos, height);
            BeHitHurt(BeHitPosition, bulletDir, attr);
        }

        // A reaction type of 0 returns false after damage has already been applied.
        if (nextStateType == 0) return false;
        //boss转身特效
        if (CanSwitchState(ActStateType.BeHit))
        {
            ConfirmBehitDir(attr, pos, bulletDir);
        }
        if (SwitchToState(ActStateType.BeHit, new object[] { attr, pos, height, nextStateType }))
        {
            if (m_currentSkill != null)
            {
                // HitBack (2) and HitDowm (3) also stop the current skill.
                if (nextStateType == 2 || nextStateType == 3)
                {
                    m_currentSkill.Stop();
                }
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Places a 0.3 s pooled effect where the bullet met the hit box. The point starts at the
    /// closest hit-box point, pulled halfway toward the body's axis in x and z. Its height is the
    /// given height capped at 70% of Height, or 80% of Height when the given height is not
    /// positive; with Height 2, 1.8 becomes 1.4 and 0 becomes 1.6.
    /// </summary>
    public void BeHitPointEffect(BulletAttr bullet, Vector3 bulletPos, float height)
    {
        bullet.HitEffectID = bullet.HitEffectID == 0 ? 0 : bullet.HitEffectID;
        if (bullet.HitEffectID != 0)
        {
            Vector3 contactPos = CharacterHitBox.ClosestPointOnBounds(bulletPos) - CatchedTrans.position;
            contactPos.x *= 0.5f;
            contactPos.z *= 0.5f;
            if (height > 0)
            {
                height = height > Height * 0.7f ? Height * 0.7f : height;
                contactPos.y = height;
            }
            else
            {
                contactPos.y = Height * 0.8f;
            }
            contactPos = contactPos + CatchedTrans.position;
            m_hitPointEffectAttr.ID = bullet.HitEffectID;
            m_hitPointEffectAttr.Position = contactPos;
            m_hitPointEffectAttr.Scale = Vector3.one;
            m_hitPointEffectAttr.Rotation = Vector3.zero;
            m_hitPointEffectAttr.IsAttached = true;
            m_hitPointEffectAttr.IsRelative = false;
            m_hitPointEffectAttr.LifeTime = 0.3f;
            EffectPoolMgr.Instance.Spawn(m_hitPointEffectAttr, CatchedGo);

        }

    }

    /// <summary>
    /// Damage uses the attacker's current skill level from SkillControl, or the table's
    /// defaultLevel when SkillControl has none; the table row must then exist.
    /// </summary>
    public virtual void BeHitHurt(Vector3 pos, UnityEngine.Vector3 bulletDir, BulletAttr bulletAttr)
    {
        int tempSkillLevel = 1;

        SkillBaseAttr tempSkillAttr = SkillControl.Instance.GetSkillById(m_attackCharacter.CurrentSkillID);
        tempSkillLevel = tempSkillAttr != null ? tempSkillAttr.SkillLevel : ((SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, m_attackCharacter.CurrentSkillID)).defaultLevel;
        CommonMethodMgr.CalculateCharacterHurt(m_attackCharacter.CharacterAttribute, m_attribute, bulletAttr, pos, tempSkillLevel);

        if (RoleType == CharacterType.Enemy)
        {
            Hud.SetPercent(m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HP], m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX]);
        }
        // At zero HP or below, the body turns to face the hit and dies.
        if (m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HP] <= 0)
        {
            ConfirmBehitDir(bulletAttr, pos, bulletDir);
            Deading();
        }
        Messenger.Broadcast((uint)MessageID.MSG_BATTLE_TARGET_REFRESH);
    }

    /// <summary>
    /// Turns against the hit direction. With IsBulletDir this is the bullet's flattened flight
    /// direction; otherwise it is what GameCommon.GetDirect returns for pos and this object's
    /// position. BeHitState.Init takes its push direction from this facing.
    /// </summary>
    public void ConfirmBehitDir(BulletAttr attr, Vector3 pos, Vector3 bulletDir)
    {
        Vector3 dis = Vector3.zero;
        if (attr.IsBulletDir)
        {
            dis = bulletDir;
            dis.y = 0;
            dis.Normalize();
        }
        else
        {
            dis = GameCommon.Instance.GetDirect(pos, CatchedGo.transform.position);
        }
        CatchedTrans.forward = -dis;
    }

    /// <summary>
    /// Dizziness always yields Vertigo. Otherwise the reaction chance is rec / (rec + 3 * def),
    /// from the attacker's and target's hit attributes. With 300 against 100 that is 0.5, so 5000,
    /// and a roll in 1..9999 below 5000 returns the bullet's HitType, else 0.
    /// </summary>
    public int ConfirmBeHitType(BulletAttr attr, CharacterBase attacker)
    {
        int nextStateType = 0;
        if (m_bufferMgr.IsDizziness())
        {
            nextStateType = (int)BeHitState.BeHitType.Vertigo;
            return nextStateType;
        }
        float hitRate = attacker.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC] / (attacker.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC] + m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HIT_DEF] * 3.0f);
        int calacHitRate = (int)(hitRate * 10000);
        int randomIntegerHitRate = UnityEngine.Random.Range(1, 10000);
        nextStateType = UnityEngine.Random.Range(1, 10000) < calacHitRate ? attr.HitType : 0;
        return nextStateType;
    }

    /// <summary>
    /// Interrupts the current skill unless the buff manager allows that kind of attack to go on.
    /// Normal attacks check CheckCanComAttak, and other skills check CheckCanSkillAttack.
    /// </summary>
    public void BreakCurrentSkill()
    {
        if (m_currentSkill != null)
        {
            SkillTable skillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, m_currentSkill.SkillID);
            if (skillTable != null)
            {
                if (skillTable.IsNormalAttack == 1)
                {
                    if (!m_bufferMgr.CheckCanComAttak())
                    {
                        m_currentSkill.Stop();
                    }

                }
                else
                {
                    if (!m_bufferMgr.CheckCanSkillAttack())
                    {
                        m_currentSkill.Stop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rolls the skill's self buffs. Each non-zero entry applies when a roll in 1..9999 is at most
    /// its rate out of 10000, and only buffs with targetType 1 go onto this character. Durations
    /// are in milliseconds, so 1500 becomes 1.5 s.
    /// </summary>
    public void CanTriggerBuffer(int skillID)
    {
        SkillTable skillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, skillID);
        if (skillTable == null)
            return;
        for (int i = 0, len = skillTable.buffOnself.Length; i < len; i++)
        {
            if (skillTable.buffOnself[i].id == 0)
            {
                continue;
            }
            int random = UnityEngine.Random.Range(1, 10000);
            if (random <= skillTable.buffOnself[i].rate)
            {
                BuffTable table = (BuffTable)TableManager.GetTableData((int)TableID.BuffTableID, skillTable.buffOnself[i].id);
                if (table.targetType == 1)
                {
                    AddBuffer(table.buffID, (float)(table.duration * 0.001f), this);
                }
            }
        }
    }

    /// <summary>
    /// Applies a bullet's on-target buffs, for non-direct bullets only, and a rate of 10000 skips
    /// the roll. Buffs with targetType 1 go onto the player's current hero and the rest onto this
    /// character, all with the attacker as source.
    /// </summary>
    public void CanTriggerBuffer(BulletAttr attr, CharacterBase attacker)
    {
        BulletTable bulletTable = (BulletTable)TableManager.GetTableData((int)TableID.BulletTableID, attr.ID);
        if (bulletTable == null || bulletTable.buffOnTarget == null) return;
        // 受击buff触发
        if (bulletTable.isDirectBullet == 0)
        {
            for (int i = 0, len = bulletTable.buffOnTarget.Length; i < len; i++)
            {
                if (bulletTable.buffOnTarget[i].id == 0)
                {
                    continue;
                }
                bool canTrigger = true;
                // 10000机率不需要随机值
                if (bulletTable.buffOnTarget[i].rate != 10000)
                {
                    canTrigger = UnityEngine.Random.Range(1, 10000) <= bulletTable.buffOnTarget[i].rate ? true : false;
                }
                if (!canTrigger)
                {
                    continue;
                }
                BuffTable table = (BuffTable)TableManager.GetTableData((int)TableID.BuffTableID, bulletTable.buffOnTarget[i].id);
                if (table == null)
                {
                    continue;
                }
                // Buff types 5, 6 and 11 must also pass a hit check. It always passes when the
                // attacker's hit attribute exceeds the target's defence attribute; otherwise the
                // chance is the integer 10000 * rec / (rec + def), so 100 against 300 gives 2500.
                if (table.buffType == 5 || table.buffType == 6 || table.buffType == 11)
                {
                    if (attacker.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC] > m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HIT_DEF])
                    {
                        if (table.targetType == 1)
                        {
                            Player.Instance.CurHero.AddBuffer(table.buffID, (float)(table.duration * 0.001f), attacker);
                        }
                        else
                        {
                            AddBuffer(table.buffID, (float)(table.duration * 0.001f), attacker);
                        }
                    }
                    else
                    {
                        int hitRate = 10000 * attacker.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC] / (attacker.CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC] + m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HIT_DEF] * 1);
                        int randomIntegerHitRate = UnityEngine.Random.Range(1, 10000);
                        if (randomIntegerHitRate <= hitRate)
                        {
                            if (table.targetType == 1)
                            {
                                Player.Instance.CurHero.AddBuffer(table.buffID, (float)(table.duration * 0.001f), attacker);
                            }
                            else
                            {
                                AddBuffer(table.buffID, (float)(table.duration * 0.001f), attacker);
                            }
                        }
                    }
                }
                else
                {
                    if (table.targetType == 1)
                    {
                        Player.Instance.CurHero.AddBuffer(table.buffID, (float)(table.duration * 0.001f), attacker);
                    }
                    else
                    {
                        AddBuffer(table.buffID, (float)(table.duration * 0.001f), attacker);
                    }
                }


            }
        }

    }

    public void AddBuffer(int id, float leftTime, CharacterBase source = null)
    {
        if (m_bufferMgr == null)
            return;
        m_bufferMgr.AddBuffer(id, leftTime, source);
    }

    public virtual void UpdateAppearance(int meshID, int matID, bool isAsync = false)
    {

    }

    public virtual Vector3 GetNextMovePosition()
    {
        return Vector3.zero;
    }

    public virtual bool IsMoveSprintEnemy()
    {
        return false;
    }

    /// <summary>
    /// Sizes the collider and obstacle from ModelResInfo first, because the HUD's head position is
    /// taken from the BoundCenter that sets. A pooled HUD is reused, and a newly made one persists
    /// across scene loads. Parenting the HUD to this transform makes it follow the character.
    /// </summary>
    public virtual void InitBloodUI()
    {
        SetBoxMeshObstacle();
        m_headPosition = BoundCenter;
        GameObject hudGo = CharacterFactory.FindHud();
        if (hudGo == null)
        {
            hudGo = GameObject.Instantiate(CharacterFactory.HudPrefab) as GameObject;
            GameObject.DontDestroyOnLoad(hudGo);
        }
        Hud = hudGo.GetComponent<HUD>();
        Hud.CatchedGo.transform.localScale = Vector3.one;
        Hud.CatchedTrans.parent = this.transform;
        Vector3 headPos = m_headPosition;
        Hud.CatchedTrans.localPosition = Vector3.zero;
        Hud.Character = this;
        Hud.ReInit();
        Hud.SetPosition(headPos);
    }

    //普通攻击连击转换
    public void NormalAttack()
    {
        // Advances the three-step normal combo. The next ID is the current ID + 1, wrapping to the
        // first ID when it falls outside [first, first + 2]. With a first ID of 6102001, current
        // 6102003 gives 6102004, which wraps back; no current skill gives 0, which also starts at
        // the first ID.
        int skillID = 0;
        if (m_currentSkill != null)
        {
            skillID = m_currentSkill.SkillID + 1;
        }
        if (skillID > m_normalSkillID + 2 || skillID < m_normalSkillID)
        {
            skillID = m_normalSkillID;
        }
        Attack(skillID);
    }

    /// <summary>
    /// Turns the obstacle off and requests the agent a frame later. The delta applies only if the
    /// agent is already active, so a call made right after the obstacle was on does not move the
    /// body.
    /// </summary>
    public virtual void MoveByDelta(Vector3 delta)
    {
        CloseNavMeshObstacle();
        OpenNavMeshAgentDelayFrame();
        if(m_characterNavMeshAgent.isActiveAndEnabled)
            m_characterNavMeshAgent.Move(delta);
    }

    /// <summary>
    /// Turns only around the vertical axis, because the target is moved to this object's height
    /// first.
    /// </summary>
    public void LookAt2D(Vector3 target)
    {
        target.y = CatchedTrans.position.y;
        CatchedTrans.LookAt(target);
    }
    /// <summary>
    /// 开启或关闭碰撞体
    /// </summary>
    /// <param name="enable"></param>
    public void SetHitBox(bool enable)
    {
        m_characterHitBox.enabled = enable;
    }

    /// <summary>
    /// 回收角色
    /// </summary>
    public void RecycleCharacter()
    {
        // Stops timers, buffs, bullets and effects and removes the character from
        // GameCoreController. Unlike OnDestruct, it leaves the body and HUD in place.
        TimerManager.StopAllTimerByTarget(this);
        m_bufferMgr.ClearBuffer();
        ClearSkillBulletEffect();
        if (GameCoreController.Instance != null)
        {
            GameCoreController.Instance.RemoveCharacter(this);
        }
        SwitchToState(ActStateType.Empty);
        if (m_animation != null)
        {
            m_animation.Stop();
        }
    }

    /// <summary>
    /// 移除技能子弹特效
    /// </summary>
    public void ClearSkillBulletEffect()
    {
        // Bullets are terminated and destroyed, while effects are only closed; DieFinish destroys
        // effects instead.
        if (CatchedGo == null)
        {
            return;
        }
        Bullet[] bullets = CatchedGo.GetComponentsInChildren<Bullet>();
        foreach (Bullet bullet in bullets)
        {
            bullet.Terminate();
            GameObject.Destroy(bullet.gameObject);
        }
        Effect[] effects = CatchedGo.GetComponentsInChildren<Effect>();
        foreach (Effect effect in effects)
        {
            effect.Close();
        }
    }

    /// <summary>
    /// Copies the table bounds to the hit box and obstacle. For enemies the obstacle centre is
    /// raised to half its height, so BoundSizeY 3 puts it at y 1.5. m_baseGo and the obstacle must
    /// exist.
    /// </summary>
    public void SetBoxMeshObstacle()
    {
        if (modelResInfo == null)
        {
            return;
        }

        BoxSize = new Vector3(modelResInfo.BoundSizeX, modelResInfo.BoundSizeY, modelResInfo.BoundSizeZ);
        BoxCenter = new Vector3(modelResInfo.BoundCenterX, modelResInfo.BoundCenterY, modelResInfo.BoundCenterZ);
        BoundSize = new Vector3(modelResInfo.BoundSizeX, modelResInfo.BoundSizeY, modelResInfo.BoundSizeZ);
        BoundCenter = new Vector3(modelResInfo.BoundCenterX, modelResInfo.BoundCenterY, modelResInfo.BoundCenterZ);
        if (RoleType == CharacterType.Enemy)
            BoundCenter.y = BoundSize.y / 2;
        //绑定体
        m_characterHitBox = m_baseGo.GetComponent<BoxCollider>();
        m_characterHitBox.size = BoxSize;
        m_characterHitBox.center = BoxCenter;
        m_characterNavMeshObstacle.size = BoundSize;
        m_characterNavMeshObstacle.center = BoundCenter;

    }

    /// <summary>
    /// Optional args are a boxed float speed at [0] and a boxed int avoidance priority at [1]; -1
    /// or lower keeps the current setting. An acceleration of 10000 makes speed changes take effect
    /// almost at once.
    /// </summary>
    public virtual void SetNavmeshAgent(params object[] args)
    {
        int length = args.Length;
        CharacterNavMeshAgent.acceleration = 10000;
        CharacterNavMeshAgent.angularSpeed = 500;
        CharacterNavMeshAgent.speed = length > 0 && (float)args[0] > -1f? (float)args[0] : (CharacterNavMeshAgent.speed);
        CharacterNavMeshAgent.avoidancePriority = length > 1 && (int)args[1] > -1? (int)args[1] : CharacterNavMeshAgent.avoidancePriority;
    }

    public virtual void SetSkill(int skillID)
    {

    }
    /// <summary>
    /// 开启Naavmesh
    /// </summary>
    public virtual void OpenNavMeshAgent()
    {
        
        // Disables the obstacle now and enables the agent one frame later, with avoidance off.
        // Does nothing if the agent is already on or ISReleaseStrikeing is set.
        if (m_characterNavMeshAgent == null || this.ISReleaseStrikeing || m_characterNavMeshAgent.isActiveAndEnabled)
        {
            return;
        }
        if (m_characterNavMeshObstacle.isActiveAndEnabled)
        {
            m_characterNavMeshObstacle.enabled = false;
        }
        StartCoroutine(DelayOpenNavMeshAgent());
    }

    public IEnumerator DelayOpenNavMeshAgent()
    {
        yield return null;
        if (!m_characterNavMeshAgent.isActiveAndEnabled)
        {
            m_characterNavMeshAgent.enabled = true;
            m_characterNavMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        }
    }

    /// <summary>
    /// Unlike OpenNavMeshAgent, this refuses while the obstacle is on, and its coroutine checks
    /// again that the obstacle is still off before enabling the agent. Coroutines can only start on
    /// an active GameObject, hence the activeInHierarchy check.
    /// </summary>
    public virtual void OpenNavMeshAgentDelayFrame()
    {
        if (m_characterNavMeshAgent == null || this.ISReleaseStrikeing || m_characterNavMeshObstacle.isActiveAndEnabled)
        {
            return;
        }
        if(CatchedGo.activeInHierarchy)
            StartCoroutine(waitOpenNavMeshAgent());
    }

    private IEnumerator waitOpenNavMeshAgent()
    {
        yield return 0;
        if (!m_characterNavMeshAgent.isActiveAndEnabled && !m_characterNavMeshObstacle.isActiveAndEnabled)
        {
            m_characterNavMeshAgent.enabled = true;
            m_characterNavMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        }
    }
    /// <summary>
    /// 关闭Navmesh
    /// </summary>
    public virtual void CloseNavMeshAgent()
    {

        if (m_characterNavMeshAgent == null || this.ISReleaseStrikeing)
        {
            return;
        }

        if (m_characterNavMeshAgent.isActiveAndEnabled)
        {
            m_characterNavMeshAgent.enabled = false;
        }
    }

    /// <summary>
    /// Only an agent with a path is reset and stopped; StartNavMeshAgent resumes it.
    /// </summary>
    public virtual void StopNavMeshAgent()
    {
        if (m_characterNavMeshAgent == null || this.ISReleaseStrikeing)
            return;
        if (m_characterNavMeshAgent.isActiveAndEnabled && m_characterNavMeshAgent.hasPath)
        {
            m_characterNavMeshAgent.ResetPath();
            m_characterNavMeshAgent.Stop();
        }
    }
    public virtual void StartNavMeshAgent()
    {
        if (m_characterNavMeshAgent == null ||  this.ISReleaseStrikeing)
        {
            return;
        }
        if (m_characterNavMeshAgent.isActiveAndEnabled)
        {
            m_characterNavMeshAgent.Resume();
        }
    }

    /// <summary>
    /// 开启NavmeshObstacle
    /// </summary>
    public virtual void OpenNavMeshObstacle()
    {
        // Refuses while the agent is active, so callers must close the agent first, as IdleState
        // does.
        if (m_characterNavMeshObstacle == null ||  this.ISReleaseStrikeing || m_characterNavMeshAgent.isActiveAndEnabled)
        {
            return;
        }
        if (!m_characterNavMeshObstacle.isActiveAndEnabled)
        {
            m_characterNavMeshObstacle.enabled = true;
        }
    }

    /// <summary>
    /// 关闭NavmeshObstacle
    /// </summary>
    public virtual void CloseNavMeshObstacle()
    {
        if (m_characterNavMeshObstacle == null || this.ISReleaseStrikeing)
        {
            return;
        }
        if (m_characterNavMeshObstacle.isActiveAndEnabled)
        {
            m_characterNavMeshObstacle.enabled = false;
        }
    }
    /// <summary>
    /// 关闭角色行为树
    /// </summary>
    public virtual void StopBehaviorTree()
    {
        // Before disabling the tree, also turns off the obstacle, stops the agent and forces the
        // Dead state.
        if (m_characterBehaviorTree == null)
        {
            return;
        }
        CloseNavMeshObstacle();
        StopNavMeshAgent();
        SwitchToState(ActStateType.Dead);
        m_characterBehaviorTree.DisableBehavior();
        m_characterBehaviorTree.enabled = false;
    }

    /// <summary>
    /// 开启角色行为树
    /// </summary>
    public virtual void StartBehaviorTree()
    {
        if (m_characterBehaviorTree == null)
        {
            return;
        }
        m_characterBehaviorTree.enabled = true;
        m_characterBehaviorTree.OnBehaviorStarted();
        m_characterBehaviorTree.EnableBehavior();
        
    }

    /// <summary>
    /// 初始化角色行为树
    /// </summary>
    public virtual void InitCharacterBehaviorTree()
    {
        // Rebuilds the tree component, syncs auto-fight with the Player's flag and sizes the
        // agent. A move speed of 1000 gives 7 units per second, and BoundSize (1.6, 2, 1.6) gives
        // height 2 and radius 0.8. The agent is enabled unconditionally at the end.
        if (m_characterBehaviorTree != null)
        {
            m_characterBehaviorTree.DisableBehavior();
            m_characterBehaviorTree.enabled = false;
        }
        m_characterBehaviorTree = CatchedGo.GetComponent<BehaviorTree>();
        if (m_characterBehaviorTree == null)
        {
            m_characterBehaviorTree = CatchedGo.AddComponent<BehaviorTree>();
        }
        if (m_characterBehaviorTree != null)
        {
            if (!Player.Instance.IsAutoFight)
            {
                Player.Instance.CloseAutoFight();
            }
            else
            {
                Player.Instance.StartAutoFight();
            }
            SetNavmeshAgent((float)CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MOVESPEED] * 7 / 1000, -1);
        }


        m_characterNavMeshAgent.height = BoundSize.y;
        m_characterNavMeshAgent.radius = BoundSize.x / 2;
        m_characterNavMeshAgent.autoRepath = false;
        m_characterNavMeshAgent.angularSpeed = 500;
        m_characterNavMeshAgent.acceleration = 10000;
        m_characterNavMeshAgent.avoidancePriority = 1;
        m_characterNavMeshAgent.enabled = true;
    }

    /// <summary>
    /// Waits one frame before OnShow and then marks the character started. OnShow's first-start
    /// setup therefore runs once, until OnDestruct resets IsStarted.
    /// </summary>
    private IEnumerator DelayFinishReinit()
    {
        yield return null;
        OnShow();
        IsStarted = true;
    }

    /// <summary>
    /// Allows every transition, so BeHit always turns the body toward the hit before switching.
    /// </summary>
    protected override bool CanSwitchState(ActStateType newState)
    {
        return true;
    }
}
