/*
 * Drives the player-controlled character. When reinitialised it adds or reuses its components and
 * builds the HUD. Skill requests pass through buff checks, target correction, resource costs and
 * timers. During shape change it swaps the body model and the skill set, and it can swap both
 * back. Attributes come from a role-property table row chosen by job and level, plus equipment
 * bonuses, and are kept in m_attribute, which Attack, NormalAttackAdd and CheckGuide read and
 * write. Init creates m_attribute and HeroSkillMgr, which later calls such as Attack,
 * SetCharacterAttr and ReliveReset use, so it has to run first.
 */
using BehaviorDesigner.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 英雄类，玩家控制的主体类，包括英雄本身，战宠等
/// </summary>
public class Hero : CharacterBase
{
    public float TimeScale = 0.2f;

    /// <summary>
    /// 职业ID
    /// </summary>
    public int JobID = 1;

    public Vector3 HitComboPosition = new Vector3(-1.8f, 0.8f, -11.0f);

    public Vector3 HurtPosition = new Vector3(0, 0.5f, 0.0f);

    public Vector3 CriticalPosition = new Vector3(0, 1.5f, 0f);

    public Vector3 AddHPPosition = new Vector3(0, 0, 0);

    /// <summary>
    /// Fixed value; it does not follow the loaded body or the phantom model.
    /// </summary>
    public override float Height
    {
        get
        {
            return 2.4f;
        }
    }

    /// <summary>
    /// 英雄人物表的存储
    /// </summary>
    [HideInInspector]
    public RoleskillTable HeroSkillTable;

    [HideInInspector]
    public RolepropertyTable RoleProperAttrTable;

    /// <summary>
    /// Reset to zero by InitData and ClearHitCombo; ClearHitCombo resets it on
    /// Player.Instance.CurHero, which is not necessarily this instance.
    /// </summary>
    [HideInInspector]
    public int HitCombo;

    /// <summary>
    /// Set true by Attack when the cast skill ID is one of the three consecutive normal-attack IDs
    /// starting at m_normalSkillID; cleared by InitData.
    /// </summary>
    [HideInInspector]
    public bool IsAttack;

    /// <summary>
    /// 必需加载的装备部位
    /// </summary>
    public static List<EquipmentPart> EssentialEquipmentPart = new List<EquipmentPart> { EquipmentPart.Body, EquipmentPart.Weapon };

    #region  英雄技能相关

    /// <summary>
    /// 技能管理器
    /// </summary>
    public SkillMgr HeroSkillMgr;

    /// <summary>
    /// 是否正在变身
    /// </summary>
    public bool IsShapeChangeing;

    /// <summary>
    /// 变身状态下使能技能
    /// </summary>
    public bool ISShapeChangeUseSkill;

    /// <summary>
    /// 如果当前技能有移动，英雄标志为可以移动
    /// </summary>
    public bool IsMoveSkillUsing;

    /// <summary>
    /// 有穿透的技能正在使用中
    /// </summary>
    public bool IsThroughSkillUsing;

    /// <summary>
    /// 怒气值
    /// </summary>
    public float RageValue;

    /// <summary>
    /// 当前变身技能
    /// </summary>
    private Skill m_phantomSkill;

    /// <summary>
    /// Lower bound of the distance band used by IsMoveSprintEnemy; with these defaults a target 5
    /// to 10 units away turns a normal attack into a sprint for infighting jobs.
    /// </summary>
    private float m_spriteMin
        = 5.0f;

    /// <summary>
    /// Upper bound of the same band, inclusive.
    /// </summary>
    private float m_spriteMax
        = 10.0f;

    #endregion

    public override CharacterType RoleType
    {
        get { return CharacterType.Hero; }
    }

    /// <summary>
    /// Creates the attribute container and the skill manager after base initialisation; Attack,
    /// SetCharacterAttr and ReliveReset use both later.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_attribute = new CharacterAttr(this);

        HeroSkillMgr = new SkillMgr(this);
    }

    public override void ReInit()
    {
        base.ReInit();

        // Without a body object there is nothing to tag, so component setup and InitData are
        // skipped entirely.
        if (m_baseGo == null)
            return;

        base.tag = "Our";
        // The body object copies the root's tag so both carry the same tag.
        m_baseGo.tag = tag;

        playType = PlayType.Hero;

        // The behaviour tree is reused if present, otherwise added, and is left disabled;
        // InitCharacterBehaviorTree supplies its graph later.
        CharacterBehaviorTree = GetComponent<BehaviorTree>();
        if (CharacterBehaviorTree == null)
        {
            CharacterBehaviorTree = CatchedGo.AddComponent<BehaviorTree>();
        }
        CharacterBehaviorTree.enabled = false;

        if (m_rigidbody == null)
        {
            m_rigidbody = CatchedGo.AddComponent<Rigidbody>();
        }
        // Kinematic with X rotation frozen, so physics does not move the hero; movement in this
        // class goes through the NavMesh agent.
        m_rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;
        m_rigidbody.isKinematic = true;

        m_characterNavMeshObstacle = CatchedGo.GetComponent<NavMeshObstacle>();
        if (m_characterNavMeshObstacle == null)
        {
            m_characterNavMeshObstacle = CatchedGo.AddComponent<NavMeshObstacle>();
        }
        // Carving is configured here, but the obstacle stays disabled until other code enables it.
        m_characterNavMeshObstacle.carving = true;
        m_characterNavMeshObstacle.enabled = false;

        // Runs after the components exist; it loads the role skill row and builds the HUD.
        InitData();
    }

    public override void InitCharacterBehaviorTree()
    {
        // The external behaviour is loaded and instantiated only the first time; later calls,
        // including those from SetCharacterAttr and ChangePhantom, reuse the same instance.
        CharacterExternalBehavior = CharacterExternalBehavior == null ?
            Instantiate(Resources.Load("AIBehaviorTree/Hero")) as ExternalBehavior : CharacterExternalBehavior;
        if (CharacterBehaviorTree != null)
        {
            CharacterBehaviorTree.ExternalBehavior = CharacterExternalBehavior;
            // Gives the tree access to this hero's GameObject through the ParentGo variable.
            CharacterBehaviorTree.SetVariableValue("ParentGo", CatchedGo);
        }
        base.InitCharacterBehaviorTree();
    }

    protected override bool CanSwitchState(ActStateType newState)
    {
        // m_localStateTransition is a from/to matrix indexed by state enum values, in which 1
        // marks an allowed transition. Run and BeHit also need the buff manager's consent, so
        // active buffs can veto them even when the matrix allows the move.
        if (m_localStateTransition[(int)CurrentStateType, (int)newState] == 1)
        {
            if (newState == ActStateType.Run)
            {
                if (!BufferMgr.CheckStateCanMove())
                {
                    return false;
                }
            }
            else if (newState == ActStateType.BeHit)
            {
                // 受击状态，先判断当前是否能够执行受击操作
                if (!BufferMgr.CheckCanDoBehit())
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public override void InitBloodUI()
    {
        // 重算包围盒
        SetBoxMeshObstacle();

        // Hud头部位置计算
        m_headPosition = BoundCenter;
        m_headPosition.y *= (BoundCenter.y);

        // Hud预设体查找，查找失败时则实例
        GameObject hudObj = CharacterFactory.FindHud();
        // A cached HUD object is reused; if none exists, one is instantiated from the prefab and
        // kept across scene loads.
        if (hudObj == null)
        {
            hudObj = Instantiate(CharacterFactory.HudPrefab) as GameObject;
            DontDestroyOnLoad(hudObj);
        }

        // Hud数据预处理
        Hud = hudObj.GetComponent<HUD>();
        // The HUD is parented under the hero with unit scale and zero local offset; the head
        // position is applied afterwards through SetPosition, once ReInit has refreshed its
        // values.
        Hud.CatchedGo.transform.localScale = Vector3.one;
        Hud.CatchedTrans.parent = transform;
        Vector3 pos = m_headPosition;
        Hud.CatchedTrans.localPosition = Vector3.zero;

        Hud.Character = this;

        // 血条显示数值
        Hud.ReInit();

        // 设置Hud位置
        Hud.SetPosition(pos);
    }

    public override void OnShow()
    {
        base.OnShow();

        // Equipment and model info are loaded only before the hero has started, so later OnShow
        // calls leave the current look alone.
        if (!IsStarted)
        {
            #region 1 更新身体特效类部件

            // Body and weapon first get the default resources for the current JobID.
            foreach (EquipmentPart part in EssentialEquipmentPart)
            {
                string partName = Equipment.EQUIP_PART_NAME[part];
                int resID = DefaultEquipResID(part, JobID);
                AddOrUpdateEquipment(part, resID);
            }
            #endregion

            int bodyResId = 0;
            // If a fashion ID attribute is set, its EquipTable row supplies the body model
            // resource; otherwise DefaultEquipResID gives the default body for the job.
            if (m_attribute.AttrMap.ContainsKey((int)(ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID)))
            {
                EquipTable curBodyEquipInfo = TableManager.GetTableData((int)TableID.EquipTableID, m_attribute.AttrMap[(int)(ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID)]) as EquipTable;
                bodyResId = curBodyEquipInfo.modelresource;
            }
            else
            {
                bodyResId = DefaultEquipResID(EquipmentPart.Body, JobID);
            }

            // ModelResInfo feeds SetBoxMeshObstacle, which runs only when a row was found.
            ModelResInfo = TableManager.GetTableData((int)TableID.ModelResTableID, bodyResId) as ModelResTable;
            if (ModelResInfo != null)
            {
                SetBoxMeshObstacle();
            }
        }
    }

    public override void StopMove()
    {
        base.StopMove();
    }

    public override bool RunToPosition(Vector3 target)
    {
        // Targets closer than 0.1 count as already reached, so no move starts; otherwise the
        // NavMesh agent is opened before the base run is started.
        if (GameCommon.Instance.GetDistance(CatchedTrans.position, target) < 0.1f)
        {
            return false;
        }

        OpenNavMeshAgent();

        if (base.RunToPosition(target))
        {
            return true;
        }

        return false;
    }

    public override bool Attack(int skillID)
    {
        // While a shape-change skill is in use, every attack request is refused.
        if (ISShapeChangeUseSkill)
        {
            // 变身状态， 直接返回
            return false;
        }

        // 获取技能
        Skill curSkill = GetSkill(skillID);
        // GetSkill returns null when buffs forbid this kind of attack or when the hero does not
        // own the skill.
        if (curSkill == null)
        {
            return false;
        }

        // 校正攻击目标，容错性
        if (GameCoreController.Instance.TargetEnemy == null || GameCoreController.Instance.TargetEnemy.Dead || JoyStick.Instance.Enable)
        {
            // Joystick input, or a target that is missing or dead, makes the hero give up joystick
            // control and pick a new target through GetRecentlyMonsterPos.
            JoyStick.Instance.Enable = false;
            GameCoreController.Instance.GetRecentlyMonsterPos();
        }

        // For jobs where IsInfighting is true, a normal attack against a target 5 to 10 units away
        // (m_spriteMin to m_spriteMax) becomes a sprint. Attack then reports false because no
        // skill was cast.
        if (Player.Instance.IsInfighting(Player.Instance.CurHero.RoleProperAttrTable.job) && curSkill.skillTable != null && curSkill.skillTable.IsNormalAttack == 1 && IsMoveSprintEnemy() && GameCoreController.Instance.TargetEnemy != null)
        {
            SwitchToState(ActStateType.sprint);
            return false;
        }

        // 自动应战状态， 跳转技能时不是普通攻击，则自动应战设为false
        if (Player.Instance.IsAutoFight && curSkill.skillTable != null && curSkill.skillTable.IsNormalAttack != 1)
        {
            // Auto-fight pauses for a non-normal skill. The agent stops, the behaviour tree is
            // disabled, and WaitOpenAutofight restarts auto-fight after the skill's run time.
            if (CharacterNavMeshAgent.isActiveAndEnabled)
            {
                CharacterNavMeshAgent.Stop();
            }

            CharacterBehaviorTree.DisableBehavior();
            CharacterBehaviorTree.enabled = false;

            StartCoroutine(WaitOpenAutofight(m_skillList[skillID].SkillAttr.RunTime));
        }

        // Strike skills set ISReleaseStrikeing and disable the agent and obstacle of every enemy;
        // the coroutine WaitSkillEnd(float) re-enables the agents one second after the skill's run
        // time.
        if (curSkill.skillTable != null && curSkill.skillTable.isStrike == 1)
        {
            ISReleaseStrikeing = true;
            CloseBoxAndObscale();
            StartCoroutine(WaitSkillEnd(curSkill.SkillAttr.RunTime));
        }

        // 动态攻击距离设置
        if (m_attribute != null && curSkill.skillTable != null)
        {
            // The attack distance attribute is overwritten for each skill, truncated to int,
            // before the base attack runs.
            m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK_DISTANCE, (int)curSkill.skillTable.AttackDistance);
        }
        if (base.Attack(skillID))
        {
            // ReleaseType 3 marks a moving skill; while IsMoveSkillUsing is set, JudgeIsUseSkill
            // approves no skill.
            if (curSkill.skillTable != null && curSkill.skillTable.ReleaseType == 3)
            {
                IsMoveSkillUsing = true;
            }
            if (curSkill.SkillAttr.IsLockTarget)
            {
                LockTarget(skillID);
            }

            // SkillUseEnd clears CurrentSkill once the skill's run time has elapsed.
            TimerManager.StartTimer((() => SkillUseEnd()), curSkill.RunTime);

            // 技能释放时扣除相应怒气，法力值
            if (curSkill.skillTable != null && curSkill.skillTable.CostType > 0)
            {
                // Costs are taken only after a successful cast, and only if enough is available:
                // CostType 1 spends MP and 2 spends rage. Example: MP 50 with cost 30 leaves 20,
                // while MP 20 with cost 30 leaves MP at 20 even though the skill was cast.
                if (curSkill.skillTable.CostType == 1 && m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MP] >= curSkill.skillTable.CostValue)
                {
                    m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP, m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MP] - curSkill.skillTable.CostValue);
                    Messenger.Broadcast((int)MessageID.MSG_BATTLE_UPDATE_MP);
                }
                if (curSkill.skillTable.CostType == 2 && m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] >= curSkill.skillTable.CostValue)
                {
                    m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] - curSkill.skillTable.CostValue);
                }
            }
            else if (curSkill.mechaSkillTable != null && curSkill.mechaSkillTable.MechaConsumeType == 2 && m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] >= curSkill.mechaSkillTable.MechaConsumeCount)
            {
                // 处理卫士技能的怒气消耗
                m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] - curSkill.mechaSkillTable.MechaConsumeCount);
            }

            // Three consecutive IDs from m_normalSkillID count as the normal-attack chain; for
            // example, 6100001 covers 6100001 to 6100003.
            if (skillID >= m_normalSkillID && skillID <= m_normalSkillID + 2)
            {
                IsAttack = true;
            }
            CanTriggerBuffer(skillID);

            return true;
        }

        return false;
    }

    public override bool BeHit(BulletAttr attr, Vector3 pos, float height, Vector3 bulletDir, CharacterBase attacker)
    {
        // 受击停止NavMeahAgent的路径搜索
        StopNavMeshAgent();

        // AttackCharacter is set before the base hit handling runs.
        AttackCharacter = attacker;

        return base.BeHit(attr, pos, height, bulletDir, attacker);
    }

    public override void Deading()
    {
        base.Deading();
        // The dead message is sent one frame later by a coroutine, which Unity can start only on
        // an active object, so an inactive hero skips the broadcast.
        if (CatchedGo.activeInHierarchy)
        {
            StartCoroutine(WaitDeadToLoseWindow());
        }

        // The death sound ID comes from the role skill row that InitData and SetCharacterAttr
        // load.
        AudioManager.PlaySound(CharacterAudioSource, (AudioEnum)HeroSkillTable.deathSoundID);
    }

    /// <summary>
    /// 死亡结束
    /// </summary>
    public override void DieFinish()
    {
        base.DieFinish();
        // Buffs are cleared after the base death finishing.
        BufferMgr.ClearBuffer();
    }

    public override void OnUpdate(float deltaTime)
    {
        // Off-screen enemy tips are handled only while the battle window is open; the guide check
        // runs every frame before the base update.
        if (Player.Instance.IsBattleWindow)
        {
            SetEnemyTip();
        }

        CheckGuide();

        base.OnUpdate(deltaTime);
    }

    /// <summary>
    /// 游戏引导检查
    /// </summary>
    private void CheckGuide()
    {
        // The guide check applies only after the zero-level guide is finished and while the
        // highest reached level is 1.
        if (!Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish)
        {
            return;
        }

        if (Singleton<LevelManager>.Instance.GetMaxLevel() != 1)
        {
            return;
        }

        // 引导释放挂体技能
        if (Singleton<NewGuideManager>.Instance.IsGuiding && !Singleton<NewGuideManager>.Instance.IsWaitingMsg && CharacterAttribute.AttrMap.Count > 0)
        {
            int skillRage = CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_MAX];
            // When rage reaches its maximum and the hero is not being hit, dead or attacking, the
            // guide sequence is told to continue with argument 12, on every frame the condition
            // holds.
            if (CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] >= skillRage && CurrentStateType != ActStateType.BeHit && CurrentStateType != ActStateType.Dead && CurrentStateType != ActStateType.Attack)
            {
                Messenger.Broadcast<int>((int)MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, 12);
            }
        }
    }

    public override void FinishPartNotify(string partName, GameObject partGo, CharacterAppearance.PartInfo partInfo)
    {
        if (partGo == null)
        {
            return;
        }

        // Only the body part marks loading as finished; other parts have no effect here.
        if (partName == Equipment.EQUIP_PART_NAME[EquipmentPart.Body])
        {
            m_loadFinish = true;
            // 人物加载完成之后自启动动画

            m_animation.cullingType = AnimationCullingType.BasedOnRenderers;

            // A pending animation starts if nothing is playing. Otherwise a Run or Idle hero is
            // passed through Empty and back, which forces the same state to be entered again on
            // the new model.
            if (m_currentAnim != null && m_animation != null && !m_animation.isPlaying)
            {
                m_animation.Play(m_currentAnim.name);
            }
            else if (CurrentStateType == ActStateType.Run || CurrentStateType == ActStateType.Idle)
            {
                // 重新载入资源时需要重新刷新状态
                ActStateType state = CurrentStateType;
                SwitchToState(ActStateType.Empty);
                SwitchToState(state);
            }
        }
    }

    public override void ChangePhantom(int resID, int modelID)
    {
        // If the model row is missing, the method returns before changing anything.
        ModelResInfo = TableManager.GetTableData((int)TableID.ModelResTableID, modelID) as ModelResTable;
        if (ModelResInfo == null)
        {
            return;
        }
        int meshID = ModelResInfo.ModelId;
        int matPath = ModelResInfo.TextureId;

        PhantomResID = resID;

        // The current body and appearance are kept in BaseGoBak and m_appearanceBak for the later
        // change back.
        BaseGoBak = m_baseGo;
        m_appearanceBak = m_appearance;

        // A cached body for resID is reused with its existing appearance; otherwise the asset is
        // loaded and instantiated, and a new appearance component is added.
        m_baseGo = CharacterFactory.FindRoleBody(resID);
        UnityEngine.Object obj = null;
        if (m_baseGo == null)
        {
            // 没有缓存的资源就需要去创建 
            obj = ResourceMgr.LoadAsset(resID, RegularResType.CharacterBase, false, true);
        }
        else
        {
            // 存在缓存资源
            m_appearance = m_baseGo.GetComponent<CharacterAppearance>();
        }

        if (obj != null)
        {
            m_baseGo = Instantiate(obj) as GameObject;
            m_appearance = m_baseGo.AddComponent<CharacterAppearance>();
        }

        m_isPhantom = true;

        if (m_baseGo != null)
        {
            m_baseGo.tag = "Our";
            // The new body is parented to the hero with an identity local transform and takes the
            // hero's layer.
            m_baseGo.transform.parent = CatchedTrans;
            m_baseGo.transform.localScale = Vector3.one;
            m_baseGo.transform.localEulerAngles = Vector3.zero;
            m_baseGo.transform.localPosition = Vector3.zero;

            m_appearance.Init(this);

            m_baseGo.layer = CatchedGo.layer;

            // The hero's animation is kept in AnimationPhantom, and the phantom body's Animation
            // becomes m_animation.
            AnimationPhantom = m_animation;
            m_animation = m_baseGo.GetComponent<Animation>();

            // 重写包围范围
            SetBoxMeshObstacle();
        }

        // 此处需要模型资源的表    
        m_appearance.AddOrUpdatePart("main", meshID, matPath, null, DefaultEquipEffectParams(), null);

        // The original body is hidden only after the new one is set up.
        BaseGoBak.SetActive(false);

        // The normal attack ID is derived from resID. For example, resID 2 gives 2*1000 + 6100001
        // = 6102001, and that row's AttackDistance becomes NormalAttackDistance.
        m_normalSkillID = PhantomResID * 1000 + 6100001;
        SkillTable curSkillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, m_normalSkillID);
        NormalAttackDistance = curSkillTable.AttackDistance;

        // Switching to Idle, removing the phantom buff and rebinding the behaviour tree follow, in
        // that order.
        SwitchToState(ActStateType.Idle);

        BufferMgr.RemoveChangePhantomBuff();

        InitCharacterBehaviorTree();
    }

    public override void MoveByDelta(Vector3 delta)
    {
        // IsUnMove starts true and turns false when the target enemy is within 3 units; a strike
        // skill forces it back to true. The agent moves by delta only while IsUnMove is true, so
        // near a target the delta is ignored.
        IsUnMove = true;
        if (GameCoreController.Instance.TargetEnemy != null)
        {
            Vector3 monsterPos = GameCoreController.Instance.TargetEnemy.CatchedTrans.position;
            if (monsterPos != Vector3.zero && GameCommon.Instance.GetDistance(monsterPos, Player.Instance.CurHero.CatchedTrans.position) <= 3.0f)
            {
                IsUnMove = false;
            }
        }
        if (CurrentSkill.skillTable.isStrike == 1)
        {
            IsUnMove = true;
        }
        if (CharacterNavMeshAgent.isActiveAndEnabled && IsUnMove == true)
        {
            CharacterNavMeshAgent.Move(delta);
        }
    }

    public override bool IsMoveSprintEnemy()
    {
        // True only when there is a target whose distance lies in [m_spriteMin, m_spriteMax]; for
        // example, 7 units returns true, while 4 or 12 return false.
        if (GameCoreController.Instance.TargetEnemy != null)
        {
            float dis = GameCommon.Instance.GetDistance(GameCoreController.Instance.TargetEnemy.transform.position, CatchedTrans.position);
            if (dis >= m_spriteMin && dis <= m_spriteMax)
            {
                return true;
            }
        }
        return false;
    }

    public void Reset()
    {
        // Both the skill stored under m_currentSkillID and m_currentSkill are terminated.
        if (m_skillList.ContainsKey(m_currentSkillID))
        {
            Skill curSkill = m_skillList[m_currentSkillID];
            curSkill.Terminate();
        }

        if (m_currentSkill != null)
        {
            m_currentSkill.Terminate();
        }

        // A phantom hero has its hit box enabled and its body and skill set restored before buffs
        // and effects are cleared.
        if (m_isPhantom)
        {
            SetHitBox(true);
            ChangePhantomBack();
            ChangePhantomBackSkill();
        }
        BufferMgr.ClearBuffer();
        ClearSkillBulletEffect();
        // ReliveReset restores the skills, attributes and Dead flag before the switch to Idle. The
        // relive message goes out afterwards, and auto-fight resumes if it is on.
        ReliveReset();
        SwitchToState(ActStateType.Idle);
        Messenger.Broadcast((int)MessageID.MSG_BATTLE_HERO_RELIVE);

        if (Player.Instance.IsAutoFight)
        {
            Player.Instance.StartAutoFight();
        }
    }

    private void InitData()
    {
        // Loads the role skill row for RoleID and clears the skill flags and the combo before the
        // HUD is built.
        HeroSkillTable = TableManager.GetTableData((int)TableID.RoleskillTableID, RoleID) as RoleskillTable;
        IsShapeChangeing = false;
        IsMoveSkillUsing = false;

        IsAttack = false;

        HitCombo = 0;

        InitBloodUI();
    }

    private void ReliveReset()
    {
        if (HeroSkillMgr != null)
        {
            HeroSkillMgr.Reset();
        }

        // SetCharacterAttr returns early when the battle manager reports a floor above 0 and the
        // current hero is alive, and then leaves the attributes untouched.
        SetCharacterAttr();

        CatchedGo.SetActive(true);

        SetHitBox(true);

        Dead = false;
    }

    public void SetCharacterAttr()
    {
        // Stats are rebuilt only when there is no battle manager, the floor is 0, or the current
        // hero is dead.
        if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.GetFloor() > 0 && !Player.Instance.CurHero.Dead)
        {
            return;
        }
        // The row ID encodes job and level as (100 + JobID) * 10000 + level; for example, job 1 at
        // level 25 gives 1010025.
        int currId = (100 + JobID) * 10000 + m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_LEVEL];
        RoleProperAttrTable = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, currId);
        SetCharacterAttr(RoleProperAttrTable);
    }

    public void SetCharacterAttr(RolepropertyTable roleProperAttrTable)
    {
        RoleProperAttrTable = roleProperAttrTable;
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ID, RoleProperAttrTable.id);

        // Base stats from the row are summed with those of every non-null equipped item for this
        // job; MP, the rage maximum and all regeneration values come from the row alone.
        List<Equipment> equipList = ItemDataManager.Instance.GetCharacterEquipsFromProfession(JobID);
        int hp = roleProperAttrTable.hp;
        int atk = roleProperAttrTable.atk;
        int def = roleProperAttrTable.def;
        int crit = roleProperAttrTable.crit;
        int criDef = roleProperAttrTable.critDef;
        int hitRec = roleProperAttrTable.hitRec;
        int hitDef = roleProperAttrTable.hitDef;
        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i] == null)
            {
                continue;
            }

            hp += equipList[i].Hp;
            atk += equipList[i].Atttack;
            def += equipList[i].Defense;
            crit += equipList[i].Crit;
            criDef += equipList[i].CritDef;
            hitRec += equipList[i].HitRecover;
            hitDef += equipList[i].HitRecoverDef;
        }

        m_attribute.CharacterName = roleProperAttrTable.name;
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_JOB, roleProperAttrTable.job);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_LEVEL, roleProperAttrTable.lv);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, hp);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP, roleProperAttrTable.mp);
        // Rage and XP restart at zero, and HP is set equal to the new maximum, so this call fully
        // restores health.
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, 0);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX, hp);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MANA_MAX, roleProperAttrTable.mp);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_MAX, roleProperAttrTable.ap);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP_RECOVER, roleProperAttrTable.hpRec);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP_RECOVER, roleProperAttrTable.mpRec);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_RECOVER, roleProperAttrTable.apRec);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK, atk);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT, crit);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT_TIMES, roleProperAttrTable.critTimes);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT_DEFENSE, criDef);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE, def);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HITREC, hitRec);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HIT_DEF, hitDef);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MOVESPEED, roleProperAttrTable.sp);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_XP, 0);

        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTTYPE, roleProperAttrTable.lvlUpCostType);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_LVL_UP_COSTNUM, roleProperAttrTable.lvlUpCostNum);

        // Fighting power adds GetFCFromAttrs over attack, defence and max HP to the skill
        // contribution reported by SkillControl.
        int rolePropAttrForce = CommonMethodMgr.GetFCFromAttrs(m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK], m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE], m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HEALTH_MAX], 0);
        int skillFighting = SkillControl.Instance.GetSkillFightingByHero(this);
        m_attribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_FIGHTING, rolePropAttrForce + skillFighting);
        // The behaviour tree is rebound after the stats change.
        InitCharacterBehaviorTree();
        // 重置技能表
        HeroSkillTable = TableManager.GetTableData((int)TableID.RoleskillTableID, RoleID) as RoleskillTable;
    }

    public void SetPosition(Vector3 pos)
    {
        CatchedTrans.position = pos;
    }

    /// <summary>
    ///  获取使用的技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    private Skill GetSkill(int skillID)
    {
        Skill curSkill = null;
        // Normal attacks and other skills pass different buff checks; an ID with no table row
        // skips both checks and is only looked up in m_skillList.
        SkillTable curSkillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, skillID);

        if (curSkillTable != null)
        {
            if (curSkillTable.IsNormalAttack == 1)
            {
                if (!BufferMgr.CheckCanComAttak())
                {
                    return null;
                }
            }
            else
            {
                if (!BufferMgr.CheckCanSkillAttack())
                {
                    return null;
                }
            }
        }
        if (m_skillList.TryGetValue(skillID, out curSkill))
        {
            return curSkill;
        }

        return null;
    }

    #region  角色换装接口

    /// <summary>
    /// 添加或更新装备
    /// </summary>
    /// <param name="part">部位</param>
    /// <param name="resID">装备资源ID</param>
    public void AddOrUpdateEquipment(EquipmentPart part, int resID)
    {
        // Resolves resID to mesh and texture IDs through the model resource table; unknown IDs are
        // ignored.
        ModelResTable resInfo = TableManager.GetTableData((int)TableID.ModelResTableID, resID) as ModelResTable;
        if (resInfo == null)
        {
            return;
        }

        int meshID = resInfo.ModelId;
        int matID = resInfo.TextureId;
        AddOrUpdateEquipment(part, meshID, matID, resInfo);
    }
    public void AddOrUpdateEquipment(EquipmentPart part, int meshID, int matID, ModelResTable resInfo)
    {
        // Without an appearance there is nothing to update.
        if (m_appearance == null)
        {
            return;
        }

        string shader = DefaultEquipEffectParams();
        string partName = Equipment.EQUIP_PART_NAME[part];
        // Weapons attach to the wp hook; when BaseResID is 5, the same mesh is also attached as a
        // second weapon on wp_1 under the name partName + "_vice".
        if (part == EquipmentPart.Weapon)
        {
            m_appearance.AddOrUpdatePart(partName, meshID, matID, "wp", shader, resInfo);

            if (BaseResID == 5)
            {
                m_appearance.AddOrUpdatePart(partName + "_vice", meshID, matID, "wp_1", shader, resInfo);
            }
        }
        else
        {
            // Other parts attach without a hook name.
            m_appearance.AddOrUpdatePart(partName, meshID, matID, null, shader, resInfo);
        }
    }

    /// <summary>
    /// 添加部件特效
    /// </summary>
    /// <param name="partName">部件key</param>
    /// <param name="id">特效ID</param>
    /// <param name="boneName">祖宗骨骼名称（勾子）</param>
    public void AddPartEffect(string partName, int id, string boneName)
    {
        m_appearance.AddPartEffect(partName, id, boneName);
    }

    public void RemovePartEffect(string partName, int id)
    {
        m_appearance.RemovePartEffect(partName, id);
    }

    #endregion

    #region  变身技能替换
    /// <summary>
    /// 技能替换，变身时
    /// </summary>
    /// <param name="skillID">战宠技能ID</param>
    public void ChangePhantomSkill(int skillID)
    {
        // Looks up the mech skill row, remembers the matching Skill in m_phantomSkill, and applies
        // six replacements: slots 1 to 3 through ReplaceAttackSkill and slots 4 to 6 through
        // ReplaceSkillMap.
        MechaSkillTable curData = (MechaSkillTable)TableManager.GetTableData((int)TableID.MechaSkillTableID, skillID);
        if (curData == null)
        {
            return;
        }

        m_phantomSkill = HeroSkillMgr.m_skillList[skillID];

        HeroSkillMgr.ReplaceAttackSkill(curData.MechaRepleacePos1, curData.MechaRepleaceSkillID1);
        HeroSkillMgr.ReplaceAttackSkill(curData.MechaRepleacePos2, curData.MechaRepleaceSkillID2);
        HeroSkillMgr.ReplaceAttackSkill(curData.MechaRepleacePos3, curData.MechaRepleaceSkillID3);
        HeroSkillMgr.ReplaceSkillMap(curData.MechaRepleacePos4, curData.MechaRepleaceSkillID4);
        HeroSkillMgr.ReplaceSkillMap(curData.MechaRepleacePos5, curData.MechaRepleaceSkillID5);
        HeroSkillMgr.ReplaceSkillMap(curData.MechaRepleacePos6, curData.MechaRepleaceSkillID6);
    }

    /// <summary>
    /// 技能替换，变身时
    /// </summary>
    /// <param name="skill">战宠技能</param>
    public void ChangePhantomSkill(Skill skill)
    {
        // Only skills whose mech table has MechaSkillType 3 cause a replacement; any other skill
        // is ignored.
        if (skill == null || skill.mechaSkillTable == null || skill.mechaSkillTable.MechaSkillType != 3)
        {
            return;
        }

        m_phantomSkill = skill;

        HeroSkillMgr.ReplaceAttackSkill(skill.mechaSkillTable.MechaRepleacePos1, skill.mechaSkillTable.MechaRepleaceSkillID1);
        HeroSkillMgr.ReplaceAttackSkill(skill.mechaSkillTable.MechaRepleacePos2, skill.mechaSkillTable.MechaRepleaceSkillID2);
        HeroSkillMgr.ReplaceAttackSkill(skill.mechaSkillTable.MechaRepleacePos3, skill.mechaSkillTable.MechaRepleaceSkillID3);
        HeroSkillMgr.ReplaceSkillMap(skill.mechaSkillTable.MechaRepleacePos4, skill.mechaSkillTable.MechaRepleaceSkillID4);
        HeroSkillMgr.ReplaceSkillMap(skill.mechaSkillTable.MechaRepleacePos5, skill.mechaSkillTable.MechaRepleaceSkillID5);
        HeroSkillMgr.ReplaceSkillMap(skill.mechaSkillTable.MechaRepleacePos6, skill.mechaSkillTable.MechaRepleaceSkillID6);
    }

    /// <summary>
    /// 变回卫士技能替换，变身时
    /// </summary>
    public void ChangePhantomBackSkill()
    {
        // The skill manager is reset first. If the stored phantom skill has MechaSkillType 3, its
        // six entries are passed back to the manager, and the stored skill is then cleared.
        HeroSkillMgr.Reset();

        if (m_phantomSkill != null && m_phantomSkill.mechaSkillTable != null && m_phantomSkill.mechaSkillTable.MechaSkillType == 3)
        {
            HeroSkillMgr.ReplaceAttackSkill(m_phantomSkill.mechaSkillTable.MechaRepleaceSkillID1, m_phantomSkill.mechaSkillTable.MechaRepleacePos1);
            HeroSkillMgr.ReplaceAttackSkill(m_phantomSkill.mechaSkillTable.MechaRepleaceSkillID2, m_phantomSkill.mechaSkillTable.MechaRepleacePos2);
            HeroSkillMgr.ReplaceAttackSkill(m_phantomSkill.mechaSkillTable.MechaRepleaceSkillID3, m_phantomSkill.mechaSkillTable.MechaRepleacePos3);
            HeroSkillMgr.ReplaceSkillMap(m_phantomSkill.mechaSkillTable.MechaRepleaceSkillID4, m_phantomSkill.mechaSkillTable.MechaRepleacePos4);
            HeroSkillMgr.ReplaceSkillMap(m_phantomSkill.mechaSkillTable.MechaRepleaceSkillID5, m_phantomSkill.mechaSkillTable.MechaRepleacePos5);
            HeroSkillMgr.ReplaceSkillMap(m_phantomSkill.mechaSkillTable.MechaRepleaceSkillID6, m_phantomSkill.mechaSkillTable.MechaRepleacePos6);
        }

        m_phantomSkill = null;
    }

    public void ReturnModePantomBat()
    {
        // 此处需要等待 变身技能结束发生的变身行为
        foreach (KeyValuePair<int, Skill> temppair in HeroSkillMgr.m_skillList)
        {
            // If a skill is running, the change back waits for its remaining time (RunTime -
            // TimeLapsed), and only the first running skill found counts. Example: RunTime 2.0
            // with 0.5 elapsed waits 1.5.
            if (temppair.Value.IsRunning)
            {
                TimerManager.StartTimer((() => WaitSkillEnd()), temppair.Value.RunTime - temppair.Value.TimeLapsed);
                return;
            }
        }
        WaitSkillEnd();
    }

    void WaitSkillEnd()
    {
        // Clears the shape-change flag and restores the body and skills; the coroutine
        // WaitSkillEnd(float) is a separate overload that restores enemy agents after a strike
        // skill.
        IsShapeChangeing = false;
        ChangePhantomBack();
        ChangePhantomBackSkill();
    }

    /// <summary>
    /// 判断使用改变位置的技能后的锁定目标
    /// </summary>
    /// <param name="skillID"></param>
    public void LockTarget(int skillID)
    {
        // 当前已有目标
        SkillTable curSkillTable = TableManager.GetTableData((int)TableID.SkillTableID, skillID) as SkillTable;
        // Returns without turning when the skill row or the target is missing, or when the target
        // is farther away than TurnDistance.
        if (curSkillTable == null || GameCoreController.Instance.TargetEnemy == null)
        {
            return;
        }

        if (GameCommon.Instance.GetDistance(GameCoreController.Instance.TargetEnemy.transform.position, Player.Instance.CurHero.CatchedTrans.position) > curSkillTable.TurnDistance)
        {
            return;
        }

        if (GameCoreController.Instance == null || GameCoreController.Instance.TargetEnemy == null)
        {
            return;
        }

        Vector3 targetPos = GameCoreController.Instance.TargetEnemy.transform.position;
        // A target at the world origin counts as invalid.
        if (targetPos == Vector3.zero)
        {
            return;
        }
        // Y is set to zero on both positions, so the new forward lies in the horizontal plane.
        targetPos.y = 0.0f;
        if (curSkillTable != null)
        {
            Vector3 lockingPos = CatchedTrans.position;
            lockingPos.y = 0.0f;
            float distance = GameCommon.Instance.GetDistance(CatchedTrans.position, targetPos);
            if (distance <= curSkillTable.TurnDistance)
            {
                CatchedTrans.forward = (targetPos - lockingPos).normalized;
            }
        }
    }

    /// <summary>
    /// 设置敌人的血条
    /// </summary>
    public void SetEnemyTip()
    {
        // Skipped while the current hero is using a shape-change skill.
        if (Player.Instance.CurHero.ISShapeChangeUseSkill)
        {
            return;
        }

        if (GameCoreController.Instance == null)
        {
            return;
        }
        int max = GameCoreController.Instance.EnemyList.Count;
        float dis = 0.0f;
        for (int i = 0; i < max; i++)
        {
            if (Camera.main == null)
            {
                continue;
            }
            // Distance is measured in screen pixels between hero and enemy. A living enemy at
            // least two thirds of the screen height away has its tip updated and shown one frame
            // later; every other enemy has it hidden. Example: on a screen 1080 pixels tall the
            // threshold is 720.
            dis = GameCommon.Instance.GetDistance(Camera.main.WorldToScreenPoint(Player.Instance.CurHero.CatchedTrans.position), Camera.main.WorldToScreenPoint(GameCoreController.Instance.EnemyList[i].transform.position));
            if (dis >= Screen.height * 2.0f / 3.0f && !GameCoreController.Instance.EnemyList[i].Dead)
            {
                if (GameCoreController.Instance.EnemyList[i] != null)
                {
                    GameCoreController.Instance.EnemyList[i].m_enemyTip.Update();
                    StartCoroutine(WaitFrameShowTip(GameCoreController.Instance.EnemyList[i]));
                }
            }
            else
            {
                if (GameCoreController.Instance.EnemyList[i] != null)
                {
                    GameCoreController.Instance.EnemyList[i].m_enemyTip.gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    public void ClearHitCombo()
    {
        Player.Instance.CurHero.HitCombo = 0;
    }

    /// <summary>
    /// 补充怒气值和法力值
    /// </summary>
    public void NormalAttackAdd()
    {
        // Adds the row's per-hit regeneration (mpRec, apRec) and clamps to the maxima; for
        // example, MP 95 with mpRec 10 and a maximum of 100 stores 100.
        int maxMP = CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MANA_MAX];
        int maxRage = CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ANGER_MAX];

        int mp = 0;

        mp = CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MP] + RoleProperAttrTable.mpRec;
        int rage = 0;

        rage = CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] + RoleProperAttrTable.apRec;

        // While shape-changing, neither value changes and no update message is sent.
        if (!IsShapeChangeing)
        {
            CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_MP, mp > maxMP ? maxMP : mp);
            CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, rage > maxRage ? maxRage : rage);
            Messenger.Broadcast((int)MessageID.MSG_BATTLE_UPDATE_MP);
            Messenger.Broadcast((int)MessageID.MSG_BATTLE_UPDATE_RAGE);
        }

        // At full rage in level 1, section 1, after the zero-level guide and with no guide
        // running, the angry-shape guide is checked.
        if (CharacterAttribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] >= maxRage
            && Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish
            && Singleton<LevelManager>.Instance.GetMaxLevel() == 1
            && Singleton<LevelManager>.Instance.GetMaxSectin() == 1
            && !Singleton<NewGuideManager>.Instance.IsGuiding)
        {
            Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.BATTLE_ANGRY_SHAPE, 0, 1);
        }
    }

    /// <summary>
    /// 判断技能是否可用
    /// </summary>
    /// <returns></returns>
    public bool JudgeIsUseSkill(Skill skill)
    {
        // Returns true only for an MP-cost skill (CostType 1) whose cost current MP covers, while
        // neither a shape change nor a moving skill is active; every other cost type returns
        // false. Example: cost 30 with MP 30 returns true.
        if (skill == null)
        {
            return false;
        }

        if (skill.skillTable != null)
        {
            if (skill.skillTable.CostType == 1)
            {
                if (skill.skillTable.CostValue <= m_attribute.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_MP])
                {
                    if (!IsShapeChangeing
                        && !IsMoveSkillUsing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// 技能使用结束
    /// </summary>
    public void SkillUseEnd()
    {
        // Attack schedules this after each successful cast; it clears the hero-change flag and
        // CurrentSkill.
        if (Player.Instance.IsChangeHero)
        {
            Player.Instance.IsChangeHero = false;
        }

        CurrentSkill = null;
    }

    public string DefaultEquipEffectParams()
    {
        // Shader name passed as the effect parameter for every part added through
        // AddOrUpdateEquipment and ChangePhantom.
        string strShader =
            "Custom/PlayerShader";
        return strShader;
    }

    private void CloseBoxAndObscale()
    {
        // Disables the agent and obstacle on every enemy; the coroutine WaitSkillEnd(float) later
        // re-enables the agents.
        for (int i = 0, imax = GameCoreController.Instance.EnemyList.Count; i < imax; i++)
        {
            GameCoreController.Instance.EnemyList[i].CharacterNavMeshAgent.enabled = false;
            GameCoreController.Instance.EnemyList[i].CharacterNavMeshObstacle.enabled = false;
        }
    }

    private int DefaultEquipResID(EquipmentPart part, int job)
    {
        if (part == EquipmentPart.Body)
        {
            // Body ID = 8000000 + part*10000 + job*1000, and other parts add 110. Example with job
            // 1 and a part value of 2: 8000000 + 20000 + 1000 + 110 = 8021110.
            return 8000000 + (int)part * 10000 + job * 1000;
        }
        else
        {
            return 8000000 + (int)part * 10000 + job * 1000 + 110;
        }
    }

    private void JudgeAgainFindTarget()
    {
    }

    private IEnumerator WaitOpenAutofight(float time)
    {
        yield return new WaitForSeconds(time);
        // After the skill's run time, the agent's path is cleared and the agent resumes;
        // auto-fight then restarts if it is still enabled.
        if (CharacterNavMeshAgent.isActiveAndEnabled)
        {
            CharacterNavMeshAgent.ResetPath();
            CharacterNavMeshAgent.Resume();
        }
        if (Player.Instance.IsAutoFight)
        {
            Player.Instance.StartAutoFight();
        }
    }

    private IEnumerator WaitSkillEnd(float time)
    {
        // Waits one second beyond the skill's run time. Each enemy whose obstacle is not active
        // then gets its agent back, and the strike flag clears. The index check keeps the loop
        // within the list if enemies were removed during the wait.
        yield return new WaitForSeconds(time + 1.0f);
        for (int i = 0, imax = GameCoreController.Instance.EnemyList.Count; i < imax; i++)
        {
            if (i < GameCoreController.Instance.EnemyList.Count && GameCoreController.Instance.EnemyList[i].CharacterNavMeshObstacle.isActiveAndEnabled == false)
            {
                GameCoreController.Instance.EnemyList[i].CharacterNavMeshAgent.enabled = true;
            }
        }

        ISReleaseStrikeing = false;
    }

    private IEnumerator WaitDeadToLoseWindow()
    {
        // Waiting one frame puts the dead message after the base death handling of this frame.
        yield return 0;
        Messenger.Broadcast((int)MessageID.MSG_BATTLE_HERO_DEAD);
    }

    private IEnumerator WaitFrameShowTip(Enemy enemy)
    {
        yield return 0;
        // Shows the tip one frame after its update, provided the enemy and its tip still exist.
        if (enemy != null && enemy.m_enemyTip != null && enemy.m_enemyTip.gameObject != null)
        {
            enemy.m_enemyTip.gameObject.SetActive(true);
        }
    }
}
