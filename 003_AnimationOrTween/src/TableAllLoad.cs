//-------------------------------------------------------
// 表格批量加载的管理
//---------------------
public static class TableAllLoad  
{
    /// <summary>
    /// Makes one ResourceMgr.SetResourceInfo call per table asset, 35 in all, with IDs running from
    /// 30001 to 30035 in steps of one. Every call follows one pattern: the path is TableAsset/ plus
    /// the name plus .ui, the name equals the table class name, and the last argument is true.
    /// </summary>
    public static void LoadAllTableData()
    {
        // IDs must stay distinct, so a new table takes the next free number, 30036, and follows
        // the same path and name pattern.
        ResourceMgr.SetResourceInfo(30001, "TableAsset/ModelResTable.ui", "ModelResTable", true);
        ResourceMgr.SetResourceInfo(30002, "TableAsset/PropTable.ui", "PropTable", true);
        ResourceMgr.SetResourceInfo(30003, "TableAsset/EquipTable.ui", "EquipTable", true);
        ResourceMgr.SetResourceInfo(30004, "TableAsset/EquippowerupTable.ui", "EquippowerupTable", true);
        ResourceMgr.SetResourceInfo(30005, "TableAsset/RolepropertyTable.ui", "RolepropertyTable", true);
        // The name SkillTable matches the skill row class, and its damage and upgrade companions
        // sit at 30010 and 30016.
        ResourceMgr.SetResourceInfo(30006, "TableAsset/SkillTable.ui", "SkillTable", true);
        ResourceMgr.SetResourceInfo(30007, "TableAsset/BulletTable.ui", "BulletTable", true);
        ResourceMgr.SetResourceInfo(30008, "TableAsset/BuffTable.ui", "BuffTable", true);
        ResourceMgr.SetResourceInfo(30009, "TableAsset/BuffereffectTable.ui", "BuffereffectTable", true);
        // IDs follow the order of these lines, not the workbook, so the three sheets of the skill
        // workbook are not numbered together.
        ResourceMgr.SetResourceInfo(30010, "TableAsset/SkilldamageTable.ui", "SkilldamageTable", true);
        ResourceMgr.SetResourceInfo(30011, "TableAsset/MechaSkillTable.ui", "MechaSkillTable", true);
        ResourceMgr.SetResourceInfo(30012, "TableAsset/RoleskillTable.ui", "RoleskillTable", true);
        ResourceMgr.SetResourceInfo(30013, "TableAsset/WeaponpowerupTable.ui", "WeaponpowerupTable", true);
        ResourceMgr.SetResourceInfo(30014, "TableAsset/WeaponrefineTable.ui", "WeaponrefineTable", true);
        ResourceMgr.SetResourceInfo(30015, "TableAsset/WeaponrefinecostTable.ui", "WeaponrefinecostTable", true);
        ResourceMgr.SetResourceInfo(30016, "TableAsset/SkillupTable.ui", "SkillupTable", true);
        ResourceMgr.SetResourceInfo(30017, "TableAsset/SectionTable.ui", "SectionTable", true);
        ResourceMgr.SetResourceInfo(30018, "TableAsset/LevelTable.ui", "LevelTable", true);
        ResourceMgr.SetResourceInfo(30019, "TableAsset/EnemysTable.ui", "EnemysTable", true);
        ResourceMgr.SetResourceInfo(30020, "TableAsset/DropTable.ui", "DropTable", true);
        // SubdropTable, the sub-drop rows, takes 30021, directly after DropTable at 30020.
        ResourceMgr.SetResourceInfo(30021, "TableAsset/SubdropTable.ui", "SubdropTable", true);
        ResourceMgr.SetResourceInfo(30022, "TableAsset/ShopdiamondTable.ui", "ShopdiamondTable", true);
        ResourceMgr.SetResourceInfo(30023, "TableAsset/ShopgoldTable.ui", "ShopgoldTable", true);
        ResourceMgr.SetResourceInfo(30024, "TableAsset/ShopvipTable.ui", "ShopvipTable", true);
        ResourceMgr.SetResourceInfo(30025, "TableAsset/ShopfashionTable.ui", "ShopfashionTable", true);
        ResourceMgr.SetResourceInfo(30026, "TableAsset/ShopcharacterTable.ui", "ShopcharacterTable", true);
        ResourceMgr.SetResourceInfo(30027, "TableAsset/ShopitemTable.ui", "ShopitemTable", true);
        ResourceMgr.SetResourceInfo(30028, "TableAsset/GiftbagTable.ui", "GiftbagTable", true);
        ResourceMgr.SetResourceInfo(30029, "TableAsset/CameraTable.ui", "CameraTable", true);
        ResourceMgr.SetResourceInfo(30030, "TableAsset/SignTable.ui", "SignTable", true);
        ResourceMgr.SetResourceInfo(30031, "TableAsset/VipTable.ui", "VipTable", true);
        ResourceMgr.SetResourceInfo(30032, "TableAsset/GuideTable.ui", "GuideTable", true);
        ResourceMgr.SetResourceInfo(30033, "TableAsset/EffectconfigTable.ui", "EffectconfigTable", true);
        ResourceMgr.SetResourceInfo(30034, "TableAsset/ItemgetTable.ui", "ItemgetTable", true);
        // This is the last entry, and the numbering has no gaps, so the 35 registered tables end
        // at 30035.
        ResourceMgr.SetResourceInfo(30035, "TableAsset/OperationitemTable.ui", "OperationitemTable", true);
    }
}
