/*
 * Plain data holder pairing a direction and a position with an integer value and a WordType.
 */
using UnityEngine;

public class BattleWordAttr
{
    public Vector3 direction;       // 方向
    public Vector3 pos;             // 位置
    public int value;               // 数值
    public WordType type;           // 类型

    public BattleWordAttr()
    {
    }
}
