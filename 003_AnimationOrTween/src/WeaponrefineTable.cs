using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This is one weapon refine row, keyed by job * 100 + refine level (job 5 at refine 3 is 503).
/// It gives the weapon's particle effect, the preview slot it shows in and the stats the refine
/// level adds.
/// </summary>
[Serializable]
public class WeaponrefineTable : TableBaseData
{
    public int id;                                                      //职业*100+洗练等级
    public int isMaxLevel;                                              //1为最高等级
    public int effect;                                                  //武器特效ID
    public int effectLevel;                                             //特效预览档位
    public int addAtt;
    public int addDef;
    public int addHP;
    public int addCrit;
    public int addCritDef;
    public int addHitRecover;
    public int addHitRecoverDef;
}

public class WeaponrefineTableDataFile : TableDataFile {

    public List<WeaponrefineTable> WeaponrefineTableList = new List<WeaponrefineTable>();
}
