/*
 * Builds and drives a display character: a static Create loads a model prefab, parents it under a
 * new "avatar" GameObject and attaches this component plus a CharacterAppearance that reports part
 * loading back through the notify callbacks. Animation calls are ignored until the "main" part
 * finishes loading and sets IsInitFinish, at which point the idle loop starts. Skills are prepared
 * by InitSkill, started by PlaySkill, and then advanced each frame by Update, which moves the
 * transform along the skill's curves and calls OnPlaySkillFinish once both the curve time and the
 * clip have ended. A separate main-city path cycles five numbered expression clips with sounds and
 * returns to "city_idle" on a timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Avatar : MonoBehaviour, CharacterAppearanceNotify
{
    /// <summary>
    /// Set while an expression clip plays so PlayMainCityAnim ignores new requests until
    /// AnimEndCall clears it.
    /// </summary>
    private bool m_isMainCityAnim = false;
    private bool m_isMainCity;

    private CharacterAppearance m_appearance;
    private Animation m_animation;

    /// <summary>
    /// PlayIdle also plays "town_idle" on this one when it is set and differs from m_animation.
    /// </summary>
    private Animation m_animationBak;

    private SkinnedMeshRenderer m_smr;

    //avatar的能直接访问的公共变量属性放这
    [HideInInspector]
    public Transform CatchedTrans;
    private BoxCollider m_boxCollier;
    [HideInInspector]
    public GameObject CatchedObject;
    [HideInInspector]
    public bool IsInitFinish;
    private Callback m_animationFinish;

    private Skill m_skill;
    private Dictionary<int, Skill> m_SkillDic;
    private PlaySkillFinish m_skillFinish;

    private int m_baseResID;

    private Vector3 m_origionPosition = new Vector3(0f, 0f, 0f);

    private Vector3 m_lastCurevePos;

    /// <summary>
    /// Seconds since the current skill started; MoveAlongCurve compares it with SkillAttr.RunTime.
    /// </summary>
    private float m_timer;
    /// <summary>
    /// True from PlaySkill until the curve time reaches RunTime; Update needs it false and the clip
    /// stopped before it ends the skill.
    /// </summary>
    private bool m_isPlayingSkill;

    /// <summary>
    /// Next expression clip number, always kept between 1 and 5.
    /// </summary>
    private int m_mainCityAnimIndex = 1;
    private string m_idleAnimName = "town_idle";

    public bool IsUpdateBound
    {
        set
        {
            // The renderer is looked up lazily on first set and cached; if the model has none,
            // setting this does nothing.
            if (m_smr == null)
            {
                m_smr = GetComponentInChildren<SkinnedMeshRenderer>();
            }
            if (m_smr != null)
            {
                m_smr.updateWhenOffscreen = value;
            }
        }
    }

    public CharacterAppearance Appearance
    {
        get { return m_appearance; }
    }

    /// <summary>
    /// 设置盒子大小
    /// </summary>
    public void SetBoxSize(Vector3 center, Vector3 size)
    {
        // The collider is read from the model GameObject that holds the appearance, not from the
        // "avatar" root.
        BoxCollider boxColl = m_appearance.GetComponent<BoxCollider>();
        boxColl.center = center;
        boxColl.size = size;
    }

    /// <summary>
    /// 主界面角色 主界面武将使用
    /// </summary>
    public static GameObject Create(CharacterBase chara)
    {
        if (chara == null)
        {
            return null;
        }

        // Every successful load here is balanced by UnloadAsset in OnDestroy, which uses the same
        // id stored in m_baseResID.
        UnityEngine.Object prefab = ResourceMgr.LoadAsset(chara.BaseResID, RegularResType.CharacterBase);

        GameObject retModel = null;
        if (prefab != null)
        {
            retModel = Object.Instantiate(prefab) as GameObject;
        }
        else
        {
            // On a failed load the id is released at once and no GameObject is created.
            ResourceMgr.UnloadAsset(chara.BaseResID);
            return null;
        }

        GameObject retAvatar = null;
        if (retModel != null)
        {
            retAvatar = new GameObject("avatar");
            retModel.transform.parent = retAvatar.transform;

            Avatar retComponent = retAvatar.AddComponent<Avatar>();
            retComponent.m_baseResID = chara.BaseResID;
            // The character's own appearance becomes the host appearance of the new one.
            retComponent.Init(chara.Appearance, retModel);
        }

        return retAvatar;
    }


    /// <summary>
    /// 怪物小场景步骤场景使用
    /// </summary>
    public static GameObject Create(List<int> equipIds, CharacterType type, int baseResID)
    {
        // An empty or null list only rejects heroes; enemies and NPCs still build from baseResID.
        if (equipIds == null || equipIds.Count < 1)
        {
            if (type == CharacterType.Hero)
            {
                return null;
            }
        }

        int meshResID = baseResID;
        int modelId = 0;
        int textureId = 0;

        if (type == CharacterType.Enemy || type == CharacterType.NpcPlayer)
        {
            // For enemies and NPC players, baseResID is a ModelResTable row, and that row supplies
            // the prefab id as well as the model and texture ids used for the "main" part.
            ModelResTable modelResTab = TableManager.GetTableData((int)TableID.ModelResTableID, meshResID) as ModelResTable;
            meshResID = modelResTab.ModelId;
            modelId = modelResTab.ModelId;
            textureId = modelResTab.TextureId;
        }

        UnityEngine.Object prefab = ResourceMgr.LoadAsset(meshResID, RegularResType.CharacterBase);

        GameObject retModel = null;
        if (prefab != null)
        {
            retModel = Object.Instantiate(prefab) as GameObject;
        }
        else
        {
            ResourceMgr.UnloadAsset(meshResID);
            return null;
        }

        GameObject retAvatar = null;
        if (retModel != null)
        {
            retAvatar = new GameObject("avatar");
            retModel.transform.parent = retAvatar.transform;
            Avatar retComponent = retAvatar.AddComponent<Avatar>();
            retComponent.m_baseResID = meshResID;
            retComponent.Init(null, retModel);
            CharacterAppearance appearance = retComponent.m_appearance;
            if (appearance != null)
            {
                if (type == CharacterType.Hero)
                {
                    // For each equipment part, only the first id in equipIds whose part code
                    // matches is used; a missing table row also ends the search for that part.
                    foreach (KeyValuePair<EquipmentPart, string> keypair in Equipment.EQUIP_PART_NAME)
                    {
                        string name = keypair.Value;
                        for (int i = 0, count = equipIds.Count; i < count; ++i)
                        {
                            int equipId = equipIds[i];

                            // The part code is taken from digits of the id: for 1230456, 1230456 %
                            // 1000000 = 230456 and 230456 / 10000 = 23, which is compared with the
                            // part's enum value.
                            if ((int)(equipId % 1000000 / 10000) == (int)keypair.Key)
                            {
                                //在这里直接把装备模型设上了
                                EquipTable equipTab = TableManager.GetTableData((int)TableID.EquipTableID, equipId) as EquipTable;
                                if (equipTab == null)
                                    break;
                                meshResID = equipTab.modelresource;
                                ModelResTable modelResTab = TableManager.GetTableData((int)TableID.ModelResTableID, meshResID) as ModelResTable;
                                if (modelResTab == null)
                                    break;
                                modelId = modelResTab.ModelId;
                                textureId = modelResTab.TextureId;

                                if (keypair.Key == EquipmentPart.Weapon)
                                {
                                    appearance.AddOrUpdatePart(name, modelId, textureId, "wp", null, modelResTab);
                                    //在这里根据是否需要双模型来做处理
                                    if (baseResID == 5)
                                    {
                                        appearance.AddOrUpdatePart(name + "_vice", modelId, textureId, "wp_1", null, modelResTab);
                                    }
                                }
                                else
                                {
                                    appearance.AddOrUpdatePart(name, modelId, textureId, null, null, modelResTab);
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    retComponent.m_idleAnimName="town_idle";
                    appearance.AddOrUpdatePart("main", modelId, textureId, null, null);
                }
            }
        }

        return retAvatar;
    }

    /// <summary>
    /// 隐藏特定部件
    /// </summary>
    public void HidePart(string partName)
    {
        if (m_appearance != null)
        {
            // Hides the "_vice" copy as well, matching the second weapon part added for resource
            // id 5.
            if (m_baseResID == 5)
            {
                m_appearance.HidePart(partName);
                m_appearance.HidePart(partName + "_vice");
            }
            else
            {
                m_appearance.HidePart(partName);
            }
        }
    }

    //@override
    public void FinishPartNotify(string partName, GameObject partGO, CharacterAppearance.PartInfo partInfo)
    {
        if (partGO == null)
        {
            return;
        }

        // Only completion of the part named "main" enables the animation system; the first
        // completion also starts the idle loop.
        if (partName == "main")
        {
            m_animation.cullingType = AnimationCullingType.BasedOnRenderers;
            if (!IsInitFinish)
            {
                IsInitFinish = true;
                PlayIdle();
            }
        }
    }

    public void RemovePartNotify(string partName)
    {
        PlayIdle();
    }

    /// <summary>
    /// Reports no default ids, so zeroes are returned with false.
    /// </summary>
    public bool DefaultResID(string partName, out int matID, out int meshID)
    {
        matID = 0;
        meshID = 0;
        return false;
    }

    public int GetLayer()
    {
        return LayerMask.NameToLayer("OutOfBlur");
    }

    /// <summary>
    /// Ignores effectParams and returns the same shader name on every call.
    /// </summary>
    public string ProcessShaderEffect(string effectParams)
    {
        return "Custom/MonsterShader";
    }

    public bool CanChangeBone()
    {
        return false;
    }

    public bool CanShow(string partName)
    {
        return true;
    }

    private void Init(CharacterAppearance appearance, GameObject appearnceGO)
    {
        // The Animation must sit on the model itself; CharacterAppearance is added there too and
        // given this component as the target of its notify callbacks.
        m_animation = appearnceGO.GetComponent<Animation>();
        m_appearance = appearnceGO.AddComponent<CharacterAppearance>();
        m_appearance.Init(this);
        m_appearance.HostAppearance = appearance;
    }

    public void InitSkill()
    {
        // Hero ids above 5 are offset by 10, so a resource id of 13 looks up hero 3 while 4 looks
        // up hero 4.
        Hero hero = Player.Instance.GetSpecificHero(m_baseResID <= 5 ? m_baseResID : m_baseResID - 10);
        if (hero != null)
        {
            List<SkillBaseAttr> skillList = SkillControl.Instance.GetHeroSkill(hero);
            m_SkillDic = new Dictionary<int, Skill>();
            // Exactly the first four skills from GetHeroSkill are built; each becomes reachable by
            // its SkillID in PlaySkill.
            for (int i = 0; i < 4; i++)
            {
                SkillBaseAttr skillBaseAttr = skillList[i];
                SkillTable skillTable = (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, skillBaseAttr.SkillID);
                SkillAttr skillAttr = ResourceMgr.LoadConfigData(ConfigResType.Skill, skillBaseAttr.SkillID) as SkillAttr;
                Skill skill = new Skill(skillAttr, this.gameObject);
                m_SkillDic.Add(skillBaseAttr.SkillID, skill);
            }
        }
    }

    #region Mono周期相关
    void Awake()
    {
        CatchedTrans = transform;
        CatchedObject = gameObject;
    }

    void OnDestroy()
    {
        // Releases the appearance parts, then the prefab resource loaded in Create.
        m_appearance.Destruct();
        ResourceMgr.UnloadAsset(m_baseResID);
    }
    #endregion

    public void PlayIdle()
    {
        if (IsInitFinish && m_animation != null)
        {
            // In main-city mode a "city_idle" clip takes precedence over the regular idle.
            if (m_isMainCity && m_animation["city_idle"] != null)
            {
                PlayMainCityIdle();
                return;
            }

            if (m_animation[m_idleAnimName] != null)
            {
                if (m_animationBak != null && m_animationBak != m_animation)
                {
                    m_animationBak.Play("town_idle");
                }
                // Forced to loop so the idle continues until another clip is played.
                m_animation[m_idleAnimName].wrapMode = WrapMode.Loop;
                m_animation.Play(m_idleAnimName);
            }
        }
    }

    public void PlaySkill(int skillId)
    {
        // A request is dropped while another skill is still active.
        if (m_skill != null)
        {
            return;
        }
        Skill skill = null;
        if (m_SkillDic != null && m_SkillDic.TryGetValue(skillId, out skill))
        {
            m_skill = skill;
            m_skill.Start();
            // The curves are sampled at time zero so the first per-frame delta in MoveAlongCurve
            // is relative to the curve's start, not to the origin.
            float x = m_skill.SkillAttr.CurveX == null ? 0 : m_skill.SkillAttr.CurveX.Evaluate(0f);
            float y = m_skill.SkillAttr.CurveY == null ? 0 : m_skill.SkillAttr.CurveY.Evaluate(0f);
            float z = m_skill.SkillAttr.CurveZ == null ? 0 : m_skill.SkillAttr.CurveZ.Evaluate(0f);
            m_lastCurevePos = new Vector3(x, y, z);
            if (IsInitFinish && m_animation != null)
            {
                m_timer = 0f;
                // The skill clip plays once; Update detects its end through isPlaying.
                m_animation[m_skill.SkillAttr.AnimName].wrapMode = WrapMode.Once;
                m_animation.Play(m_skill.SkillAttr.AnimName);
                m_isPlayingSkill = true;
            }
        }
    }

    public void StopSkill()
    {
        if (m_skill != null)
        {
            PlayIdle();
            m_skill.Terminate();
            // Stopping early puts the avatar at this fixed local position, not at
            // m_origionPosition, and does not call the registered finish callback.
            CatchedTrans.localPosition = new Vector3(-13f, 12f, -16f);
            CatchedTrans.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            m_skill = null;
        }
    }

    public void SetOriginPosition(Vector3 position)
    {
        m_origionPosition = position;
    }

    public void OnPlaySkillFinish()
    {
        PlayIdle();
        m_skill.Terminate();
        // A natural finish returns to the position given by SetOriginPosition, then notifies the
        // registered listener.
        CatchedTrans.localPosition = m_origionPosition;
        CatchedTrans.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        m_skill = null;
        if (m_skillFinish != null)
        {
            m_skillFinish();
        }
    }

    /// <summary>
    /// Moves the transform by the change in the X and Z curves since the last frame; Y is never
    /// applied. For example, if CurveX goes from 0 to 0.5 the avatar moves +0.5 in X, and if CurveZ
    /// goes from 0 to 0.2 it moves −0.2 in Z, because the Z delta is negated.
    /// </summary>
    public void MoveAlongCurve(float deltatime)
    {
        m_timer += deltatime;
        // Once RunTime is reached, motion stops and m_isPlayingSkill clears, allowing Update to
        // finish the skill when the clip ends.
        if (m_timer >= m_skill.SkillAttr.RunTime)
        {
            m_isPlayingSkill = false;
            return;
        }
        bool b = false;
        Vector3 v = Vector3.zero;
        if (m_skill.SkillAttr.CurveX != null)
        {
            float x = m_skill.SkillAttr.CurveX.Evaluate(m_timer);
            v.x = x - m_lastCurevePos.x;
            m_lastCurevePos.x = x;
            b = true;
        }
        else
        {
            v.z = 0;
        }
        v.y = 0;
        if (m_skill.SkillAttr.CurveZ != null)
        {
            float z = m_skill.SkillAttr.CurveZ.Evaluate(m_timer);
            v.z = (z - m_lastCurevePos.z) * (-1);
            m_lastCurevePos.z = z;
            b = true;
        }
        else
        {
            v.z = 0;
        }
        if (b && v != Vector3.zero)
        {
            CatchedTrans.position += v;
        }
    }

    public void RegistSkillFinish(PlaySkillFinish onFinish)
    {
        // Assignment replaces any earlier listener instead of adding to it.
        m_skillFinish = onFinish;
    }

    public void UnRegistSkillFinish(PlaySkillFinish onFinish)
    {
        m_skillFinish -= onFinish;
    }

    void OnEnable()
    {
        // Has no effect before the "main" part has loaded, because PlayIdle checks IsInitFinish.
        PlayIdle();
    }

    void OnDisable()
    {
        if (m_animation != null)
        {
            m_animation.Stop();
        }
        if (m_animationBak != null)
        {
            m_animationBak.Stop();
        }
    }

    public void PlayAnim(string name, bool isLoop)
    {
        if (IsInitFinish && m_animation != null)
        {
            if (isLoop)
            {
                // Non-looping requests keep whatever wrap mode the clip already has.
                m_animation[name].wrapMode = WrapMode.Loop;
            }
            m_animation.Play(name);
        }
    }

    public void SetMainCity()
    {
        m_isMainCity = true;
        PlayMainCityIdle();
    }

    public void PlayMainCityIdle()
    {
        PlayAnim("city_idle", true);
    }

    //用于播放主界面角色展示动画把动画名和播放顺序整理出来方便播放
    private void AnimEndCall()
    {
        PlayAnim("city_idle", true);
        m_isMainCityAnim = false;
    }

    public void PlayMainCityAnim(int id)
    {
        if (m_isMainCityAnim == false)
        {
            m_isMainCityAnim = true;
            // The sound id is the sound prefix for this id plus the clip number minus one; with
            // index 3 this plays prefix+2 together with "expression3".
            AudioManager.PlaySound((AudioEnum)(Singleton<MainAvatarManager>.Instance.GetAnimSoundPre(id) + m_mainCityAnimIndex - 1), transform, 1.0f);
            string animName = "expression" + m_mainCityAnimIndex;
            PlayAnim(animName, false);
            m_mainCityAnimIndex ++;
            // Wraps the clip number after 5 back to 1, so requests cycle through expression1 to
            // expression5.
            if (m_mainCityAnimIndex == 6)
            {
                m_mainCityAnimIndex = 1;
            }

            // Any pending end timer is cancelled first, so only one AnimEndCall is scheduled,
            // timed to the length of the clip just started.
            TimerManager.StopTimer(AnimEndCall);
            TimerManager.StartTimer(AnimEndCall, GetClipLength(animName));
        }
    }

    public float GetClipLength(string name)
    {
        // Reads the length of the named clip's state on m_animation.
        return m_animation[name].length;
    }

    void Update()
    {
        if (m_skill != null)
        {
            MoveAlongCurve(Time.deltaTime);
        }
        // The skill ends only after both the curve time has passed RunTime and the clip has
        // stopped playing, whichever happens later.
        if (m_skill != null && !m_animation.isPlaying && !m_isPlayingSkill)
        {
            OnPlaySkillFinish();
        }
    }
}
