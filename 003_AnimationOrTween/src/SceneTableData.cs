/*
 * A ScriptableObject asset holding one level's layout as authored in the editor: level id, scene
 * name, a waypoint, the player spawn point, and lists of monsters, walls, triggers and buffs. The
 * serializable record classes below let Unity store each entry inside the asset. Every list starts
 * out empty, so code reading a fresh instance finds empty lists rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 编辑器场景数据（从编辑器生成，用于构建游戏运营场景数据）
/// </summary>
public class SceneTableData : ScriptableObject
{
    public int LevelId;                                                 //关卡Id
    public string SceneName;                                            //场景规则
    public WaypointAttr Waypoint;                                       //Waypoint数据
    /// <summary>
    /// The default is SceneTool.nullVector3, which is (-100,-100,-100), so a spawn point that was
    /// never set can be told apart from one placed at the origin.
    /// </summary>
    public Vector3 PlayerSpawn = SceneTool.nullVector3;            //玩家初始化地点
    /// <summary>
    /// Each entry is one monster placement, with its own delay and position.
    /// </summary>
    public List<EditorMonsterAttr> Monsters = new List<EditorMonsterAttr>();            //野怪数据
    public List<EditorWallAttr> Walls = new List<EditorWallAttr>();                     //墙体数据
    public List<EditorTriggerAttr> Triggers = new List<EditorTriggerAttr>();            //触发器数据
    public List<EditorBuffAttr> Buffs = new List<EditorBuffAttr>();                     //Buff数据
}

/// <summary>
/// 野怪基础表
/// </summary>
[System.Serializable]
public class EditorMonsterAttr
{
    public int ID;                                                       //Id
    public int MonsterId;                                                //野怪Id
    /// <summary>
    /// This delay defaults to half a second unless the editor sets another value.
    /// </summary>
    public float DelayTime = 0.5f;                                       //延时刷出
    public Vector3 Position = Vector3.zero;                              //位置
};

/// <summary>
/// Buff属性数据
/// </summary>
[System.Serializable]
public class EditorBuffAttr
{
    /// <summary>
    /// Buff placements carry a full transform (position, scale, rotation) with unit scale by
    /// default.
    /// </summary>
    public int ID;                          //Id
    public int BuffId;                      //BuffId
    public Vector3 Position = Vector3.zero;                 //位置
    public Vector3 Scale = new Vector3(1, 1, 1);            //尺寸
    public Quaternion Rotation = Quaternion.identity;       //朝向
};

/// <summary>
/// 触发器属性数据
/// </summary>
[System.Serializable]
public class EditorTriggerAttr
{
    public int ID;                              //Id
    public string DisappearDoor;                //消失的门Tag
    public string AppearDoor;                   //出现的门Tag
    public int StoryID;                         //触发剧情ID
    /// <summary>
    /// Each string in this list describes one monster wave that the trigger starts; its format is
    /// read by code elsewhere.
    /// </summary>
    public List<string> WaveList = new List<string>();                              //触发刷野怪的方式

    /// <summary>
    /// This position is kept separate from Position, so the camera focus can differ from where the
    /// trigger volume sits.
    /// </summary>
    public Vector3 CenterPosition = Vector3.zero;                   //相机焦点位置
    public Vector3 Position = Vector3.zero;                     //位置
    /// <summary>
    /// Triggers and walls default to a scale of (3,1,1), while buffs and the waypoint default to
    /// (1,1,1).
    /// </summary>
    public Vector3 Scale = new Vector3(3, 1, 1);                //尺寸
    public Quaternion Rotation = Quaternion.identity;           //朝向
};

/// <summary>
/// 墙体属性数据
/// </summary>
[System.Serializable]
public class EditorWallAttr
{
    public int ID;                                              //Id
    /// <summary>
    /// This flag decides whether the wall is visible when the level starts.
    /// </summary>
    public bool DefaultShow;                                    //初始显示
    public Vector3 Position = Vector3.zero;                     //位置
    public Vector3 Scale = new Vector3(3, 1, 1);                //尺寸
    public Quaternion Rotation = Quaternion.identity;           //朝向
};

/// <summary>
/// 路点表
/// </summary>
[System.Serializable]
public class WaypointAttr
{
    /// <summary>
    /// This flag decides whether the waypoint is shown in the scene.
    /// </summary>
    public bool IsShow;                                     //是否显示
    public Vector3 Position = Vector3.zero;                 //位置
    public Vector3 Scale = new Vector3(1, 1, 1);            //尺寸
    public Quaternion Rotation = Quaternion.identity;       //朝向
}
