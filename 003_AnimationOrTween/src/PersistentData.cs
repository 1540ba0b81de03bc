/*
 * Serializable asset data: a ScriptableObject holding a list of int IDs and a list of
 * ShiftBaseAnim entries, each with separate X, Y and Z curves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShiftAnimDataFile : ScriptableObject
{
    public List<int> ShiftBaseAnimID = new List<int>();
    public List<ShiftBaseAnim> ShiftBaseAnimList = new List<ShiftBaseAnim>();
}

[System.Serializable]
public class ShiftBaseAnim : ConfigBase
{
    public AnimationCurve CurveX;
    public AnimationCurve CurveY;
    public AnimationCurve CurveZ;
}
