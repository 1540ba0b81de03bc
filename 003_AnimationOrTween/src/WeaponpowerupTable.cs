using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one row of the weapon upgrade cost sheet, keyed by the level reached. It gives the
/// currency type and the amount needed for that level.
/// </summary>
[Serializable]
public class WeaponpowerupTable : TableBaseData
{
    public int level;
    public int type;
    public int num;
}

public class WeaponpowerupTableDataFile : TableDataFile {

    public List<WeaponpowerupTable> WeaponpowerupTableList = new List<WeaponpowerupTable>();
}
