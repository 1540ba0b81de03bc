using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Skill Config File
/// </summary>
public class SkillDataFile : ScriptableObject
{
    //技能配置
    public List<int> SkillIDs;
    /// <summary>
    /// Kept parallel to SkillIDs, one attribute per ID.
    /// </summary>
    public List<SkillAttr> SkillAttrs;

    //子弹配置
    public List<int> BulletIDs;
    /// <summary>
    /// Kept parallel to BulletIDs.
    /// </summary>
    public List<BulletAttr> BulletAttrs;


}
