using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one VIP row, keyed by VIP level from 0. It gives the stamina cap, the daily stamina
/// purchases and the number of cards picked after a battle.
/// </summary>
[Serializable]
public class VipTable : TableBaseData
{
    public int id;                                                      //VIP等级
    public int powerURV;                                                //体力上限
    public int powerBuyTimes;                                           //每日购买体力次数
    public int powerBuyNum;                                             //每次购买体力数
    public int powerBuyPrice;                                           //购买体力价格
    public int powerBuyCurrencyType;                                    //购买体力货币类型
    public int drawTimes;                                               //战斗奖励翻牌次数
}

public class VipTableDataFile : TableDataFile {

    public List<VipTable> VipTableList = new List<VipTable>();
}
