/*
 * Describes one step of a tutorial guide per row. Each step has its own ID, is tied to a guide and
 * numbered within it, and carries int flags for pausing, masking and saving progress. A static
 * locator struct and a list container complete it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GuideTable : TableBaseData
{
    /// <summary>
    /// seqID matches the sheet's key column header, while guideID and seqNo together place the step
    /// inside its guide.
    /// </summary>
    public int seqID;                                                   //步骤ID
    public int guideID;                                                 //新手引导ID
    public int seqCount;                                                //步骤总数
    public int seqNo;                                                   //步骤序号
    public int guideType;                                               //引导类型
    public int arrowPos;                                                //箭头方向
    public int nextCondiction;                                          //跳转到下一步骤的条件ID
    public int sendMsgOnBegin;                                          //开始时发送给服务器消息类型
    /// <summary>
    /// The flag fields are ints rather than bools, so they are read as numbers and their meaning
    /// rests on the values the sheet holds.
    /// </summary>
    public int isPause;                                                 //是否暂停游戏
    public int isMask;                                                  //是否使用灰色遮罩层
    public int isKeepMask;                                              //是否在下一步骤保持遮罩
    public int isKeepUnTouch;                                           //是否保持区域不消失
    public int isSave;                                                  //是否记录当前新手引导进度
    /// <summary>
    /// JumpToSeq holds a step number to go to instead of simply moving on, so it works alongside
    /// seqNo and seqCount from the same guide.
    /// </summary>
    public int JumpToSeq;                                               //DisableUIOn为失败时跳转到的步骤
    public int FramePos;                                                //tip所在相对坐标
    public string Content;                                              //对话框显示中心
}

public struct GuideTableStruct
{
    public static string SheetName = "新手引导步骤信息"; //数据表名称
    public static string KeyWords = "步骤ID";//导出key标识
    public static string DataTablePath = "/Table/新手引导步骤信息.xls";//数据表路径 
}

public class GuideTableDataFile : TableDataFile {

    public List<GuideTable> GuideTableList = new List<GuideTable>();
}
