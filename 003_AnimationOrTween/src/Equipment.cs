/*
 * Holds one equipment instance: static data copied from its EquipTable row, plus stats computed
 * once in the constructor by CommonMethodMgr.GetEquipAllAttrs for the levels passed in. Body-part
 * items carry a timeout, and CheckEquipActive derives their active flag from it and the local
 * clock; other parts start active. UpdateEquipTimeOutValue rewrites the timeout and re-derives the
 * flag in one step.
 */
using System;
using System.Collections.Generic;
using Cmd;
using UnityEngine;

/// <summary>
/// Equipment资料描述 与表同步
/// </summary>
public class Equipment : EquipBase
{
    public const string WeaponPointRightHand = "wp";        //武器挂载点_右手
    public const string WeaponPointLeftHand = "wp_1";       //武器挂载点_左手
    #region 装备部件索引
    /// <summary>
    /// This dictionary is static and shared by all instances. Only Weapon and Body have entries, so
    /// other parts are absent from the lookup.
    /// </summary>
    public static Dictionary<EquipmentPart, string> EQUIP_PART_NAME = new Dictionary<EquipmentPart, string>()
    {
        {EquipmentPart.Weapon,"weapon"},       //武器
        {EquipmentPart.Body,"main"},         //衣服
    };
    #endregion
    #region 武器成员
    private string m_ItemName;
    private string m_ItemDescription;
    private int m_PartID;
    private int m_Profession;
    private string m_Icon;
    private int m_ModelResource;
    private int m_Color;
    private int m_MaxLevel;

    private int m_NextID;
    private int m_Atttack;
    private int m_Defense;
    private int m_Hp;
    private int m_Crit;
    private int m_CritDef;
    private int m_HitRecover;
    private int m_HitRecoverDef;
    private bool m_IsActive;

    #endregion
    public Equipment() : base() { }
    public Equipment(int id, int poweruplevel, int refinelevel, int timeout)
        : base()
    {
        // The row is used without a null check, so id must name an existing EquipTable row.
        EquipTable data = TableManager.GetTableData((int)TableID.EquipTableID, id) as EquipTable;
        ItemID = id;
        PowerUpLevel = poweruplevel;
        RefineLevel = refinelevel;
        // TimeOut must be set before CheckEquipActive runs, because it reads this value.
        TimeOut = timeout;
        //永久服装需要考虑时效问题
        if (data.part == (int)EquipmentPart.Body)
        {
            CheckEquipActive();
        }
        else
        {
            m_IsActive = true;
        }
        m_ItemName = data.name;
        m_ItemDescription = data.description;
        m_PartID = data.part;
        m_Profession = data.profession;
        m_Icon = data.icon.ToString();
        m_ModelResource = data.modelresource;
        m_Color = data.color;
        m_MaxLevel = data.maxlevel;
        m_NextID = data.nextID;
        // The stats are fixed here from the constructor's levels. Later changes to PowerUpLevel or
        // RefineLevel are not reflected in these fields.
        EquipAttrs attr = CommonMethodMgr.GetEquipAllAttrs(data, poweruplevel, refinelevel);
        m_Atttack = attr.Attack;
        m_Defense = attr.Defense;
        m_Hp = attr.Hp;
        m_Crit = attr.Crit;
        m_CritDef = attr.CritDef;
        m_HitRecover = attr.HitRecover;
        m_HitRecoverDef = attr.HitRecoverDef;
    }

    #region 成员属性
    public string ItemName
    {
        get { return m_ItemName; }
    }
    public string ItemDescription
    {
        get { return m_ItemDescription; }
    }
    public int PartID
    {
        get { return m_PartID; }
    }
    public int Profession
    {
        get { return m_Profession; }
    }
    public string Icon
    {
        get { return m_Icon; }
    }
    public int ModelResource
    {
        get { return m_ModelResource; }
    }
    public int Color
    {
        get { return m_Color; }
    }
    public int MaxLevel
    {
        get { return m_MaxLevel; }
    }
    public int NextID
    {
        get { return m_NextID; }
    }
    public int Atttack
    {
        get { return m_Atttack; }
    }
    public int Defense
    {
        get { return m_Defense; }
    }
    public int Hp
    {
        get { return m_Hp; }
    }
    public int Crit
    {
        get { return m_Crit; }
    }
    public int CritDef
    {
        get { return m_CritDef; }
    }
    public int HitRecover
    {
        get { return m_HitRecover; }
    }
    public int HitRecoverDef
    {
        get { return m_HitRecoverDef; }
    }

    public bool IsActive
    {
        get { return m_IsActive; }
    }
    #endregion

    /// <summary>
    /// 克隆数据
    /// </summary>
    public Equipment Clone { get { return this.MemberwiseClone() as Equipment; } }

    #region 装备操作

    /// <summary>
    /// 设置时限
    /// </summary>
    public void UpdateEquipTimeOutValue(int time)
    {
        // Re-checking right after the write keeps IsActive consistent with the new timeout.
        TimeOut = time;
        CheckEquipActive();
    }

    /// <summary>
    /// 临时服装是否有效
    /// </summary>
    public void CheckEquipActive()
    {
        // A negative TimeOut, as AddFashion grants for days below zero, never expires.
        if (TimeOut < 0)
        {
            m_IsActive = true;
        }
        else
        {
            //计算生效时限
            DateTime endTime = CommonMethodMgr.GetDateTimeBySeconds(TimeOut);
            // endTime is the local time TimeOut seconds after 2000-01-01, and tempTime is now
            // minus endTime.
            TimeSpan tempTime = CommonMethodMgr.GetTimeDifferenceValue(endTime);
            TimeSpan tempSpan = tempTime.Duration();
            int dureTime = 7;
            // A span equal to its absolute value means endTime has passed, and the item then stays
            // active for 7 whole days after it. Example: 6 days 23 hours later gives Days 6, so it
            // is active; 8 days later it is inactive. An endTime still in the future counts as
            // active.
            if (tempTime.Equals(tempSpan))
            {
                if (tempTime.Days >= dureTime)
                {
                    m_IsActive = false;
                }
                else
                {
                    m_IsActive = true;
                }
            }
            else
            {
                m_IsActive = true;
            }
        }
    }

    #endregion
}
