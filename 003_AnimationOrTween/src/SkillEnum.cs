/*
 * Skill phases, plus one bare callback and one receiving a phase.
 */
using UnityEngine;

public delegate void SkillPauseAnin();
public enum SkillPhase {
    Start,
    Charge,// 引导阶段
    Discharge, // 伤害阶段
}
public delegate void SkillPhaseChange(SkillPhase phase);
