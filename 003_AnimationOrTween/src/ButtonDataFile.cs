/*
 * ScriptableObject asset holding a list of serializable button records, each with two guide
 * numbers, a slash-separated object path and a size.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ButtonDataFile : ScriptableObject
{
    public List<UIButtonData> ButtonData = new List<UIButtonData>();
}

[Serializable]
public class UIButtonData
{
    public int BigGuideNum;
    public int SmallGuideNum;
    public string BtnPath;
    public int ButtonLen;
    public int ButtonHight;
}
