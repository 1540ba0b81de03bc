/// <summary>
/// PropTable.effecttype values that ItemUseManager acts on; 0 means the item cannot be used.
/// </summary>
public enum ItemEffectType
{
    GetStrength = 1,
    GetBigSkill = 2,
    GetHP = 3,
}
