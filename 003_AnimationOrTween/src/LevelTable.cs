/*
 * Describes one row of the normal level sheet. A row holds placement by chapter and index, reward
 * and monster count arrays, entry costs, three star conditions with their rewards, and story and
 * boss-scene IDs. A static locator struct and a list container complete it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelTable : TableBaseData
{
    public int id;                                                      //关卡ID
    public int section;                                                 //章节
    public int index;                                                   //关数
    /// <summary>
    /// Four reward slots, created as zeros.
    /// </summary>
    public int[] awardNum = new int[4];                                 //信赖值奖励1-3
    /// <summary>
    /// Five monster count slots, created as zeros.
    /// </summary>
    public int[] monsterNum=new int[5];                                 //怪物数量
    public int type;                                                    //普通关或隐藏关
    public string description;                                          //概述
    public string bossIconID;                                           //BossIconID
    public int levelTime;                                               //绀牙草使用时间
    public int preLevel;                                                //前置关卡
    public int useEnergy;                                               //消耗多少体力
    public int useItem;                                                 //消耗道具
    public int useItemNum;                                              //消耗道具个数
    public string name;                                                 //关卡标题
    public string img;                                                  //标题图片伪ID
    public int power;                                                   //推荐战斗力
    /// <summary>
    /// Only the first star condition has its own type field. The second and third share starType23,
    /// so those two conditions can differ only in their target numbers, starNum2 and starNum3.
    /// </summary>
    public int starType1;                                               //关卡表的第一个条件类型
    public int starNum1;                                                //关卡表的第一个条件数值
    public int starType23;                                              //后两个条件都是一样的类型
    public int starNum2;                                                //关卡表的第二个条件数值
    public int starNum3;                                                //关卡表的第三个条件数值
    /// <summary>
    /// Each of the three conditions has matching starAward, cardAward and cardShowAward fields with
    /// the same digit. cardAward4 is the only one without a matching condition.
    /// </summary>
    public int starAward1;                                              //完成第一个条件信赖值奖励
    public int starAward2;                                              //完成第二个条件信赖值奖励
    public int starAward3;                                              //完成第三个条件信赖值奖励
    public int cardAward1;                                              //完成第一个条件卡池宝箱ID
    public int cardAward2;                                              //完成第二个条件卡池宝箱ID
    public int cardAward3;                                              //完成第三个条件卡池宝箱ID
    public int cardAward4;                                              //通关关卡卡池宝箱ID
    /// <summary>
    /// The cardShowAward fields are separate from cardAward, so the chest shown on the result page
    /// can differ from the one granted.
    /// </summary>
    public int cardShowAward1;                                           //完成第一个条件卡池宝箱（用于结算页显示）
    public int cardShowAward2;                                           //完成第二个条件卡池宝箱(用于结算页显示）
    public int cardShowAward3;                                           //完成第三个条件卡池宝箱(用于结算页显示）
    public int levelEnterStoryID;                                       //开始关卡剧情ID
    public int levelOverStoryID;                                       //通关关卡剧情ID
	public int bossDramaID;                                       		//Boss出场剧情ID

}

public struct LevelTableStruct
{
    /// <summary>
    /// This sheet shares its workbook path with the chapter sheet, so only the sheet name separates
    /// the two.
    /// </summary>
    public static string SheetName = "普通关卡表"; //数据表名称
    public static string KeyWords = "关卡ID";//导出key标识
    public static string DataTablePath = "/Table/关卡表.xls";//数据表路径 
}

public class LevelTableDataFile : TableDataFile {

    public List<LevelTable> LevelTableList = new List<LevelTable>();
}
