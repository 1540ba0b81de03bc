/*
 * Applies timed buffs to a character. Each AffectStateBuffer reads its BuffTable row and the
 * BuffereffectTable rows that row lists, then adds stat bonuses to the target's attributes, raises
 * state flags such as stun or silence, and spawns visual effects on the target. Every bonus it
 * adds is recorded per attribute, so it can be subtracted again on Reset or Finish. BufferMgr owns
 * one character's list of buffers: AddBuffer refreshes, rejects, dispels or replaces buffers by
 * restraint type and level, Update ticks each buffer, and the Check and Is queries combine the
 * per-buffer flags. A buffer leaves the list through Finish, which calls back into
 * BufferMgr.BufferOver.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 状态Buffer
/// </summary>
public class AffectStateBuffer
{
    /// <summary>
    /// 作用类型
    /// </summary>
    public enum EffectType
    {
        /// <summary>
        /// These values are compared with BuffereffectTable.effectType; only STATE entries feed the
        /// state flags in EffectState.
        /// </summary>
        PROPERTY = 1,
        STATE = 2
    }

    /// <summary>
    /// 作用子类型
    /// </summary>
    public enum StateType
    {
        /// <summary>
        /// These values are used as indices into m_states, so each must stay below that array's
        /// length of 8 and match the slot its table subtype has in TableStates.
        /// </summary>
        Dizziness = 1,
        Silence,
        Invincible,
        Dism,
        Strong,
        Restriction,
        FreeHarm
    }

    /// <summary>
    /// buffer状态
    /// </summary>
    public bool End = false;

    /// <summary>
    /// Buffer ID
    /// </summary>
    int m_id = 0;

    /// <summary>
    /// 剩余时间
    /// </summary>
    float m_elapse = 0.0f;

    /// <summary>
    /// 作用间隔
    /// </summary>
    float m_interval = 0.0f;

    /// <summary>
    /// 作用目标
    /// </summary>
    CharacterBase m_target = null;

    /// <summary>
    /// 作用源对象
    /// </summary>
    CharacterBase m_resource = null;

    /// <summary>
    /// 状态附带的特效
    /// </summary>
    List<Effect> m_effectsList = new List<Effect>();

    /// <summary>
    /// Rows loaded from the BuffTable's buffEffect ids in Init; unknown ids are skipped, so this
    /// list can be shorter than buffEffect.
    /// </summary>
    List<BuffereffectTable> m_buffEffectsList; 

    /// <summary>
    /// 对属性加成数值的记录
    /// </summary>
    Dictionary<int, int> m_addAttrNumDict;

    public BuffTable BufferTable;

    /// <summary>
    /// Maps a STATE effectSubType to a flag slot: the subtype's position in this array is its
    /// m_states index, so subtype 20 sets slot 1 (Dizziness), 21 sets slot 2 (Silence), and so on
    /// up to 30 at slot 7 (FreeHarm); slot 0 is never set.
    /// </summary>
    public static int[] TableStates = { 0, 20, 21, 24, 26, 27, 28, 30 };

    /// <summary>
    /// One flag per TableStates slot, set to 1 when any loaded state effect maps to it; EffectState
    /// is the only code that sets flags, and none clears them.
    /// </summary>
    int[] m_states = new int[8];

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">id</param>
    /// <param name="leftTime">剩余时间</param>
    /// <param name="target">作用目标</param>
    /// <param name="source">发起buffer的源对象</param>
    public AffectStateBuffer(int id, float leftTime, CharacterBase target, CharacterBase source = null)
    {
        m_id = id;
        m_elapse = leftTime;
        m_target = target;
        m_resource = source;
        m_buffEffectsList = new List<BuffereffectTable>();
        m_addAttrNumDict = new Dictionary<int, int>();
        m_addAttrNumDict.Clear();
        // Init applies the bonuses at once, so the dictionary and lists above must exist before it
        // runs.
        Init();
    }

    /// <summary>
    /// Invoked by Finish, so it must be assigned before Finish runs; BufferMgr.AddBuffer assigns
    /// it.
    /// </summary>
    public System.Action<AffectStateBuffer> BufferOver;

    /// <summary>
    /// 获取bufferid
    /// </summary>
    public int ID { get { return m_id; } }

    /// <summary>
    /// 重置buffer
    /// </summary>
    /// <param name="time">持续时间</param>
    public void Reset(float time)
    {
        // Old bonuses are removed before the record is cleared and the bonuses are applied again,
        // so a refresh does not stack them unless buffType makes ResetOriginalAttribute skip the
        // removal.
        if (BufferTable == null) return;
        m_elapse = time;
        // effectInterval is in milliseconds; 500 gives a 0.5 second tick.
        m_interval = BufferTable.effectInterval * 0.001f;
        ResetOriginalAttribute();
        m_addAttrNumDict.Clear();
        EffectAllBufferProperty();
    }

    /// <summary>
    /// buffer初始化状态
    /// </summary>
    public void Init()
    {
        // Without a target nothing is loaded and BufferTable stays null, so Reset also does
        // nothing later.
        if (m_target == null) return;

        BufferTable = TableManager.GetTableData((int)TableID.BuffTableID, m_id) as BuffTable;
        if (BufferTable != null)
        {

            m_interval = BufferTable.effectInterval * 0.001f;
        
            for(int i = 0,len = BufferTable.buffEffect.Length; i < len; i++ )
            {
                SetBufferEffectList(BufferTable.buffEffect[i]);
            }
            // The effect rows must be loaded first, because EffectState reads m_buffEffectsList.
            EffectState();
        }
        // When there is no BufferTable the effect list is empty, so this applies nothing.
        EffectAllBufferProperty();

        SetPerformance();
    }

    /// <summary>
    /// 设置表现特效
    /// </summary>
    private void SetPerformance()
    {
        if (m_target == null || BufferTable == null) return;
        if (0 != BufferTable.headBuffResource)
        {
            SetEffect(BufferTable.headBuffResource, EffectPart.Head);
        }
        if (0 != BufferTable.footBuffResource)
        {
            SetEffect(BufferTable.footBuffResource, EffectPart.Foot);
        }
        if (0 != BufferTable.bodyBuffResource)
        {
            SetEffect(BufferTable.bodyBuffResource, EffectPart.Body);
        }
    }


    private enum EffectPart
    {
        Foot,
        Body,
        Head
    }
    /// <summary>
    /// 创建特效
    /// </summary>
    private void SetEffect(int effectId, EffectPart part)
    {
        Effect effect = null;

        // A buffer keeps at most one effect per effect id; a repeated id restarts the existing
        // effect instead of spawning another.
        effect = m_effectsList.Find(p => p.EffectID == effectId);

        if (effect == null)
        {

            // Foot effects keep the zero position, and body effects use half the head height, e.g.
            // a HeadPosition y of 2 places the effect at y 1.
            Vector3 pos = Vector3.zero, scale = Vector3.one, rotate = Vector3.zero;
            if (m_target != null)
            {
                if (part == EffectPart.Head)
                {
                    pos = m_target.HeadPosition;
                }
                else if (part == EffectPart.Body)
                {
                    pos = m_target.HeadPosition;
                    pos.y /= 2;
                }

                Effect newEffect = Effect.CreateEffect(effectId, pos, scale, rotate,
                    m_target.CatchedGo, true, true, 0, null);
                if (newEffect != null)
                {
                    m_effectsList.Add(newEffect);
                    // Effects on a hidden character start hidden so they do not show on their own.
                    if (!m_target.Appearance.gameObject.activeInHierarchy)
                    {
                        newEffect.CatchedGo.SetActive(false);
                    }
                }
            }
        }
        else
        {
            effect.Reset();
        }

    }

    /// <summary>
    /// 对target做一次所有的属性加成
    /// </summary>
    public void EffectAllBufferProperty()
    {
        for (int i = 0,len = m_buffEffectsList.Count; i < len; i++)
        {
            // An entry with effectID 0 ends the whole pass, so entries after it are not applied.
            if (m_buffEffectsList[i].effectID == 0) return;
            BuffereffectTable beTable = TableManager.GetTableData((int)TableID.BuffereffectTableID, m_buffEffectsList[i].effectID) as BuffereffectTable;
            // Subtypes not listed here, such as 6, change nothing.
            switch (beTable.effectSubType)
            {
                case 1:  //最大生命值
                    CalculateBufferAttr(17, beTable);
                    break;
                case 2:  //最大魔法值
                    CalculateBufferAttr(24, beTable);
                    break;
                case 3:  //当前生命值
                    // Attribute 6 is capped at attribute 11; when it is already at or above the
                    // cap, it is clamped and no amount is applied.
                    if (m_target.CharacterAttribute.AttrMap[6] >=
                        m_target.CharacterAttribute.AttrMap[11])
                    {
                        m_target.CharacterAttribute.AttrMap[6] =
                            m_target.CharacterAttribute.AttrMap[11];
                    }
                    else
                    {
                        // CalculateBufferAttr already writes the full addition into attribute 6; a
                        // tenth of it, truncated toward zero, is passed on, e.g. an addition of
                        // -50 gives addHp -5, which is sent to BuffFallHP as 5.
                        int addHp = (int)(CalculateBufferAttr(6, beTable) * 0.1f);

                        if (m_target.CharacterAttribute.AttrMap[6] >=
                        m_target.CharacterAttribute.AttrMap[11])
                        {
                            m_target.CharacterAttribute.AttrMap[6] =
                                m_target.CharacterAttribute.AttrMap[11];
                        }

                        if (addHp >= 0)
                        {
                            CommonMethodMgr.AddHP(m_target.CharacterAttribute, addHp, m_target.CatchedTrans.position);
                        }
                        else
                        {
                            CommonMethodMgr.BuffFallHP(m_target.CharacterAttribute, addHp * -1, m_target.CatchedTrans.position);
                        }

                        // Death is triggered from here when the change leaves attribute 6 at zero
                        // or below.
                        if (m_target.CharacterAttribute.AttrMap[6] <= 0)
                        {
                            m_target.Deading();
                        }

                        m_target.Hud.SetPercent(m_target.CharacterAttribute.AttrMap[6],m_target.CharacterAttribute.AttrMap[11]);
                        Messenger.Broadcast(120012u);
                    }
                    break;
                case 4:  //物理攻击
                    CalculateBufferAttr(19, beTable);
                    break;
                case 5:  //魔法攻击
                    CalculateBufferAttr(22, beTable);
                    break;
                case 7:  //魔法防御
                    CalculateBufferAttr(23, beTable);
                    break;
                case 8:  //物理防御
                    CalculateBufferAttr(7, beTable);
                    break;
                case 9:  //吟唱技能
                    CalculateBufferAttr(8, beTable);
                    break;
                case 10:  //禁疗
                    CalculateBufferAttr(14, beTable);
                    break;
                case 11:  //物防破防
                    CalculateBufferAttr(16, beTable);
                    break;
                case 12:  //魔防
                    CalculateBufferAttr(16, beTable);
                    break;
                case 13:  //技能免疫负面
                    CalculateBufferAttr(26, beTable);
                    break;
                case 14:  //技能免疫正面
                    CalculateBufferAttr(25, beTable);
                    break;
                case 15:  //移动速度
                    CalculateBufferAttr(11, beTable);
                    break;
                case 16:  //攻击速度
                    CalculateBufferAttr(12, beTable);
                    break;
                case 17://生命回复效果
                    CalculateBufferAttr(10, beTable);
                    break;
            }
        }
    }

    /// <summary>
    /// 计算buffer属性
    /// </summary>
    public int CalculateBufferAttr(int attrId,BuffereffectTable beTable)
    {
        // Buffers added without a source have no skill to read, so level 1 is used for them.
        SkillBaseAttr resourceSkill = m_resource == null ? null : SkillControl.Instance.GetSkillById(m_resource.CurrentSkillID);
        SkillTable st = m_resource == null ? null : (SkillTable)TableManager.GetTableData((int)TableID.SkillTableID, m_resource.CurrentSkillID);
        int targetSkillLevel = 0;
        if (resourceSkill == null)
        {
            // When the source has no skill for CurrentSkillID, the id 10001 lower is tried
            // instead, e.g. 10005 gives 4; if that is not found either, level 1 is used.
            int id = m_resource == null ? 0 : m_resource.CurrentSkillID - 10001;
            SkillBaseAttr targetSkill = m_resource == null ? null : SkillControl.Instance.GetSkillById(id);
            targetSkillLevel = targetSkill == null ? 1 : targetSkill.SkillLevel;
        }
        int level = resourceSkill != null ? resourceSkill.SkillLevel : targetSkillLevel;
        int attrValue = m_target.CharacterAttribute.AttrMap[attrId];
        int addNum = 0;
        // Type 1 is a flat amount of param + (level - 1) × perLvl, e.g. param 50, perLvl 10 and
        // level 3 give 70; any other type is a percentage of the current value.
        if (beTable.baseValueAddType == 1)
        {
            addNum = beTable.baseValueAddParam + (level - 1) * beTable.baseValueAddPerLvl;
        }
        else
        {
            // E.g. a value of 200 with param 10, perLvl 5 and level 2 is 15%, giving 30; the base
            // includes earlier additions, so periodic ticks compound and 230 then gives 34.
            addNum = (int)(attrValue * ((beTable.baseValueAddParam + (level - 1) * beTable.baseValueAddPerLvl) * 0.01f));
        }
        attrValue += addNum;
        // Additions accumulate per attribute so that ResetOriginalAttribute can subtract the
        // total.
        if (!m_addAttrNumDict.ContainsKey(attrId))
        {
            m_addAttrNumDict.Add(attrId, addNum);
        }
        else
        {
            m_addAttrNumDict[attrId] += addNum;
        }
        m_target.CharacterAttribute.SetAttribute(attrId, attrValue);

        return addNum;
    }

    /// <summary>
    /// 状态列表添加 id
    /// </summary>
    /// <param name="id">添加</param>
    public void SetBufferEffectList(int id)
    {
        BuffereffectTable enum_type = TableManager.GetTableData((int)TableID.BuffereffectTableID, id) as BuffereffectTable;
        if(enum_type != null)
        {
            m_buffEffectsList.Add(enum_type);
        }
    }

    /// <summary>
    /// buffer状态处置
    /// </summary>
    public void EffectState()
    {
        for (int i = 0,len = m_buffEffectsList.Count; i < len; i++)
        {
            BuffereffectTable bt = m_buffEffectsList[i];

            if (bt.effectType == (int)EffectType.STATE)
            {
                // Subtypes not in TableStates give -1 and the match at index 0 fails the test
                // below, so only slots 1 to 7 can be set.
                int index = Array.FindIndex<int>(TableStates, p => { return p == bt.effectSubType; });
                if (index > 0)
                {
                    m_states[index] = 1;
                }
            }
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="deltaTime">间隔时间</param>
    public void Update(float deltaTime)
    {
        if (m_elapse > 0)
        {
            m_elapse -= deltaTime;
            // With an interval of 0 the bonuses are applied only once, in Init, and the attribute
            // 10 check below is never reached; the buffer just runs out its time.
            if (BufferTable.effectInterval == 0)
            {
                return;
            }
            // The countdown starts full after Init, so the first periodic application comes one
            // interval later, e.g. after one second of updates for 1000 ms.
            if (m_interval > 0)
            {
                m_interval -= deltaTime;
            }
            else
            {
                m_interval = BufferTable.effectInterval * 0.001f;
                EffectAllBufferProperty();
            }

            // A buffer that has recorded a change to attribute 10 ends early once that attribute
            // reaches 0.
            if (m_addAttrNumDict.ContainsKey(10) &&
                m_target.CharacterAttribute.AttrMap[10] == 0)
            {
                Finish();
                return;
            }

        }
        else
        {
            // Finish runs on the first update after the remaining time reaches zero or below.
            Finish();
        }
    }

    /// <summary>
    /// 检查目标是否能移动
    /// </summary>
    public bool CheckStateCanMove()
    {
        // Besides returning false, a stunned or restricted target that is running is stopped.
        if (m_states[(int)StateType.Dizziness] != 0 || m_states[(int)StateType.Restriction] != 0)
        {
            if (m_target.CurrentStateType == ActStateType.Run)
            {
                m_target.StopMove();
            }
            return false;
        }

        return true;
    }



    /// <summary>
    /// 检查目标是否能动眩晕用
    /// </summary>
    public bool CheckUseDizziness()
    {
        if (m_states[(int)StateType.Dizziness] != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查目标是否能使用技能攻击
    /// </summary>
    public bool CheckCanUseSilence()
    {
        if (m_states[(int)StateType.Dizziness] != 0 || m_states[(int)StateType.Silence] != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查目标是否无敌
    /// </summary>
    public bool CheckCanUseInvincible()
    {
        if (m_states[(int)StateType.Invincible] != 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 检查目标是否能使用普通攻击
    /// </summary>
    public bool CheckCanUseDism()
    {
        if (m_states[(int)StateType.Dizziness] != 0 || m_states[(int)StateType.Dism] != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查目标是否能被动动画行为
    /// </summary>
    public bool CheckCanUseStrong()
    {
        // A set Strong flag makes BufferMgr.CheckCanDoBehit return false.
        if (m_states[(int)StateType.Strong] != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查目标是否免疫伤害
    /// </summary>
    public bool CheckCanUseFreeHarm()
    {
        if (m_states[(int)StateType.FreeHarm] != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 重置角色属性
    /// </summary>
    public void ResetOriginalAttribute()
    {
        // Buffers with buffType 1, 3, 16, 17 or 18 keep their additions; any other type subtracts
        // each recorded total, e.g. a record {19: 30} lowers attribute 19 by 30.
        if (BufferTable.buffType != 1 && BufferTable.buffType != 3 && BufferTable.buffType != 16
            && BufferTable.buffType != 17 && BufferTable.buffType != 18)
        {
            foreach (KeyValuePair<int, int> pair in m_addAttrNumDict)
            {
                m_target.CharacterAttribute.AttrMap[pair.Key] -= pair.Value;
            }
        }
    }

    /// <summary>
    /// 结束时Buffer对应属性的临时值要清回
    /// </summary>
    public void Finish()
    {
        for (int i = 0,len = m_effectsList.Count; i < len; i++)
        {
            m_effectsList[i].Close();
        }

        // This must run before the record is cleared below, or nothing would be subtracted.
        ResetOriginalAttribute();

        // This buffer is still in the manager's list here, because BufferOver runs below, so its
        // own Dizziness flag counts toward IsDizziness.
        if (!m_target.Dead && m_target.BufferMgr.IsDizziness())
        {
            m_target.SwitchToState(ActStateType.Idle);
        }
        m_addAttrNumDict.Clear();
        // Removes this buffer from the manager's list; Update, ClearBuffer and
        // RemovePhantomBatBuff depend on that removal.
        BufferOver(this);
        End = true;
    }
}

/// <summary>
/// buffer管理
/// </summary>
public class BufferMgr
{
    /// <summary>
    /// Selects which per-buffer query Check applies.
    /// </summary>
    public enum CheckEnum
    {
        Move,
        ComAttack,
        SkillAttack,
        Behit
    }

    CharacterBase m_target = null;
    List<AffectStateBuffer> m_bufferList;

    /// <summary>
    /// BufferMgr
    /// </summary>
    /// <param name="target">拥有BufferMgr的对象</param>
    public BufferMgr(CharacterBase target)
    {
        m_target = target;
        m_bufferList = new List<AffectStateBuffer>();
    }

    /// <summary>
    /// 检查目标是否能移动
    /// </summary> 
    public bool CheckStateCanMove()
    {
        return Check(CheckEnum.Move);
    }

    public bool CheckCanComAttak()
    {
        return Check(CheckEnum.ComAttack);
    }

    public bool CheckCanSkillAttack()
    {
        return Check(CheckEnum.SkillAttack);
    }

    public bool CheckCanDoBehit()
    {
        return Check(CheckEnum.Behit);
    }

    /// <summary>
    /// 检查目标是否眩晕
    /// </summary> 
    public bool IsDizziness()
    {
        // Each Is query is true when any buffer has the flag set, and false for an empty list.
        bool can_move = false;

        foreach (AffectStateBuffer buff in m_bufferList)
        {
            can_move = buff.CheckUseDizziness();
            if (can_move)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsFreeHarm()
    {
        bool can_move = false;

        foreach (AffectStateBuffer buff in m_bufferList)
        {
            can_move = buff.CheckCanUseFreeHarm();
            if (can_move)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsInvincible()
    {
        bool can_move = false;

        foreach (AffectStateBuffer buff in m_bufferList)
        {
            can_move = buff.CheckCanUseInvincible();
            if (can_move)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts true, so an empty list allows everything; the loop stops at the first buffer that
    /// forbids the action, so for Move only that buffer can stop a running target.
    /// </summary>
    bool Check(CheckEnum type)
    {
        bool can_move = true;

        foreach (AffectStateBuffer buff in m_bufferList)
        {
            switch (type)
            {
                case CheckEnum.Move:
                    can_move = buff.CheckStateCanMove();
                    break;
                case CheckEnum.ComAttack:
                    can_move = buff.CheckCanUseDism();
                    break;
                case CheckEnum.SkillAttack:
                    can_move = buff.CheckCanUseSilence();
                    break;
                case CheckEnum.Behit:
                    can_move = buff.CheckCanUseStrong();
                    break;
            }

            if (!can_move)
            {
                break;
            }
        }

        return can_move;
    }

    /// <summary>
    /// 增加buffer
    /// </summary>
    /// <param name="id">id</param>
    /// <param name="leftTime">leftTime</param>
    /// <param name="source">sourceObj</param>
    public void AddBuffer(int id, float leftTime, CharacterBase source = null)
    {
        // A running buffer with the same id is refreshed in place with the new time and keeps its
        // original source.
        AffectStateBuffer buf = m_bufferList.Find(p => p.ID == id);

        if (buf != null && buf.End == false)
        {
            buf.Reset(leftTime);
        }
        else
        {
            // A buffer whose type is restrained by one already present is refused before it
            // dispels anything.
            if (!CanAddBuffer(id)) return;
            BufferDispel(id);
            // Only a new id replaces weaker buffers of the same buffType: each one with a lower
            // buffLvl is finished, while equal or higher levels stay alongside; the loop runs
            // backwards because Finish removes entries.
            if (buf == null)
            {
                BuffTable currentBT = (BuffTable)TableManager.GetTableData((int)TableID.BuffTableID, id);
                for (int i = m_bufferList.Count - 1; i >= 0; i--)
                {
                    if (currentBT.buffType == m_bufferList[i].BufferTable.buffType
                        && currentBT.buffLvl > m_bufferList[i].BufferTable.buffLvl)
                    {
                        m_bufferList[i].Finish();
                    }
                }
            }

            buf = new AffectStateBuffer(id, leftTime, m_target, source);

            // This link lets Finish remove the buffer from this list.
            buf.BufferOver = BufferOver;

            m_bufferList.Add(buf);
            GetBufferList();
        }

    }

    /// <summary>
    /// 通过BuffType判断类型是否能被添加
    /// </summary>
    /// <param name="id">添加当前id</param>
    public bool CanAddBuffer(int id)
    {
        int buffType = ((BuffTable)TableManager.GetTableData((int)TableID.BuffTableID, id)).buffType;

        for (int i = 0; i < m_bufferList.Count; i++)
        {
            BuffTable buffTableData = (BuffTable)TableManager.
                GetTableData((int)TableID.BuffTableID, m_bufferList[i].BufferTable.buffID);
            if (buffTableData == null)
            {
                continue;
            }
            // restrainBuffType is a comma-separated list of buffTypes, and a first entry of "0"
            // means none; e.g. an existing buffer with "3,5" refuses any new buffer whose buffType
            // is 5.
            string[] restrainBuffTypes = buffTableData.restrainBuffType.Split(',');
            if (restrainBuffTypes == null || restrainBuffTypes.Length == 0 ||
                    restrainBuffTypes[0] == "0")
            {
                continue;
            }
            for (int j = 0,len = restrainBuffTypes.Length; j < len; j++)
            {
                if (int.Parse(restrainBuffTypes[j]) == buffType)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 去除变身buff
    /// </summary>
    public void RemoveChangePhantomBuff()
    {
        // Runs backwards so that removal by Finish does not shift entries not yet visited.
        for (int i = m_bufferList.Count - 1; i >= 0; i--)
        {
            if (m_bufferList[i].BufferTable.isChangeRemove == 1)
            {
                m_bufferList[i].Finish();
            }
        }
    }

    /// <summary>
    /// 去除幻化buff
    /// </summary>
    public void RemovePhantomBatBuff()
    {
        int lenCount = m_bufferList.Count;
        // Finishes the last buffer until the list is empty; each Finish removes its buffer through
        // BufferOver, and Count is read again after each one.
        while (lenCount > 0)
        {
            m_bufferList[lenCount - 1].Finish();
            lenCount = m_bufferList.Count;
        }
    }

    public void BufferDispel(int id)
    {
        BuffTable bufferTable = (BuffTable)TableManager.
                GetTableData((int)TableID.BuffTableID, id);
        if (bufferTable == null)
        {
            return;
        }
        // The reverse of CanAddBuffer: the incoming buffer's restrain list finishes every existing
        // buffer of those types.
        string[] restrainBuffTypes = bufferTable.restrainBuffType.Split(',');
        if (restrainBuffTypes == null || restrainBuffTypes.Length == 0 ||
            restrainBuffTypes[0] == "0")
        {
            return;
        }
        for (int i = 0, len = restrainBuffTypes.Length; i < len; i++)
        {
            for (int j = m_bufferList.Count - 1; j >= 0; j--)
            {
                if (m_bufferList[j].BufferTable.buffType == int.Parse(restrainBuffTypes[i]))
                {
                    m_bufferList[j].Finish();
                }
            }
        }
    }

    /// <summary>
    /// 移除buffer
    /// </summary>
    /// <param name="bufferId">bufferId</param>
    public void RemoveBuffer(int bufferId)
    {
        AffectStateBuffer buffer = m_bufferList.Find(p => p.ID == bufferId);
        if (buffer != null)
        {
            buffer.Finish();
        }
    }

    /// <summary>
    /// 清空buffer
    /// </summary>
    public void ClearBuffer()
    {
        while (m_bufferList.Count  > 0)
        {
            m_bufferList[0].Finish();
        }
    }

    /// <summary>
    /// buffer作用结束
    /// </summary>
    /// <param name="buffer">作用结束的buffer</param>
    public void BufferOver(AffectStateBuffer buffer)
    {
        // Matches by ID, so it removes the first listed buffer with that id.
        AffectStateBuffer buf = m_bufferList.Find(p => p.ID == buffer.ID);
        if (buf != null)
        {
            m_bufferList.Remove(buf);
        }
    }

    /// <summary>
    /// 停止buff作用
    /// </summary>
    /// <param name="id">buffer的id</param>
    public void BufferStop(int id)
    {
        // Removes the buffer without Finish: its effects stay open, its bonuses stay on the target
        // and BufferOver is not called.
        AffectStateBuffer buf = m_bufferList.Find(p => p.ID == id);
        if (buf != null)
        {
            m_bufferList.Remove(buf);
        }
    }

    /// <summary>
    /// 获取buffer列表
    /// </summary>
    public List<AffectStateBuffer> GetBufferList()
    {
        return m_bufferList;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="deltaTime">时间间隔</param>
    public void Update(float deltaTime)
    {
        if (m_bufferList.Count == 0)
        {
            return;
        }

        // Finish can remove a buffer from this list during the loop; Count is read on each pass,
        // so the index stays in range.
        for (int i = 0; i < m_bufferList.Count; i++)
        {
            m_bufferList[i].Update(deltaTime);
        }
    }

}
