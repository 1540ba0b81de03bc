using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one row of the weapon refine cost sheet, keyed by the refine level reached. It gives
/// the money type and amount, and the material item and count.
/// </summary>
[Serializable]
public class WeaponrefinecostTable : TableBaseData
{
    public int level;
    public int type;
    public int num;
    public int itemID;
    public int itemNum;
}

public class WeaponrefinecostTableDataFile : TableDataFile {

    public List<WeaponrefinecostTable> WeaponrefinecostTableList = new List<WeaponrefinecostTable>();
}
