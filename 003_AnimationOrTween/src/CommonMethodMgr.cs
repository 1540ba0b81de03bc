/*
 * Shared game helpers: equipment stat formulas and the combat-power score built on them, currency
 * spending and display, sprite and colour lookups for items and portraits, floating tip windows,
 * local-clock second and day counters, fashion granting, and per-hit damage resolution. Most
 * helpers read rows from TableManager and live state from the ItemDataManager and Player
 * singletons. Stat math runs GetEquipAllAttrs → GetFCFromAttrs → GetWeaponFC, and the Equipment
 * constructor also calls GetEquipAllAttrs. The time helpers count seconds from 2000-01-01 and days
 * from 1970-01-01 in local time. AddFashion writes equipment timeouts in the seconds form and
 * Equipment.CheckEquipActive reads them back, while the sign-in check uses the day form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cmd;

/// <summary>
/// Plain holder for the seven stats computed below. A fresh instance has every field at zero, which
/// is what callers get back when a table row or item is missing.
/// </summary>
public class EquipAttrs
{
    public int Attack;
    public int Defense;
    public int Hp;
    public int Crit;
    public int CritDef;
    public int HitRecover;
    public int HitRecoverDef;
}

public static class CommonMethodMgr
{
    /// <summary>
    /// Weights used by GetFCFromAttrs: each point of attack or defense counts ten and each HP point
    /// counts one.
    /// </summary>
    public const int HPFC = 1;
    public const int ATTACKFC = 10;
    public const int DEFENSEFC = 10;

    /// <summary>
    /// 获取装备的属性
    /// </summary>
    /// <returns>The equip attrs.</returns>
    /// <param name="equip">Equip.</param>
    public static EquipAttrs GetEquipAttrs(Equipment equip)
    {
        // Always returns a new object, never null. If the item or its EquipTable row is missing,
        // every stat stays zero.
        EquipAttrs attr = new EquipAttrs();
        EquipTable data = equip != null ? TableManager.GetTableData((int)TableID.EquipTableID, equip.ItemID) as EquipTable : null;
        if (equip != null && data != null)
        {
            // Each stat is base + steps * per-step gain, where steps = PowerUpLevel - (color - 1)
            // * 10, so each colour grade starts counting ten levels higher. Example: color 3 at
            // PowerUpLevel 25 gives 25 - 20 = 5 steps, and baseAtt 100 with addAtt 4 gives 120
            // attack.
            int att = data.baseAtt + (equip.PowerUpLevel - (data.color-1) * 10) * data.addAtt;
            int def = data.baseDef + (equip.PowerUpLevel - (data.color - 1) * 10) * data.addDef;
            int hp = data.baseHp + (equip.PowerUpLevel - (data.color - 1) * 10) * data.addHp;
            int crit = data.baseCrit + (equip.PowerUpLevel - (data.color - 1) * 10) * data.addCrit;
            int critdef = data.baseCritDef + (equip.PowerUpLevel - (data.color - 1) * 10) * data.addCritDef;
            int hit = data.baseHitRecover + (equip.PowerUpLevel - (data.color - 1) * 10) * data.addHitRecover;
            int hitdef = data.baseHitRecoverDef + (equip.PowerUpLevel - (data.color - 1) * 10) * data.addHitRecoverDef;
            attr.Attack = att;
            attr.Defense = def;
            attr.Hp = hp;
            attr.Crit = crit;
            attr.CritDef = critdef;
            attr.HitRecover = hit;
            attr.HitRecoverDef = hitdef;
        }
        return attr;
    }

    /// <summary>
    /// 获取装备属性
    /// </summary>
    /// <returns>The equip all attrs.</returns>
    /// <param name="data">Data.</param>
    /// <param name="poweruplevel">Poweruplevel.</param>
    /// <param name="refinelevel">Refinelevel.</param>
    public static EquipAttrs GetEquipAllAttrs(EquipTable data, int poweruplevel, int refinelevel)
    {
        // Uses the same power-up formula as GetEquipAttrs, but takes explicit levels and a table
        // row and adds a flat refine bonus. A null row yields all zeros.
        EquipAttrs attr = new EquipAttrs();
        if (data != null)
        {
            int att = data.baseAtt + (poweruplevel - (data.color - 1) * 10) * data.addAtt;
            int def = data.baseDef + (poweruplevel - (data.color - 1) * 10) * data.addDef;
            int hp = data.baseHp + (poweruplevel - (data.color - 1) * 10) * data.addHp;
            int crit = data.baseCrit + (poweruplevel - (data.color - 1) * 10) * data.addCrit;
            int critdef = data.baseCritDef + (poweruplevel - (data.color - 1) * 10) * data.addCritDef;
            int hit = data.baseHitRecover + (poweruplevel - (data.color - 1) * 10) * data.addHitRecover;
            int hitdef = data.baseHitRecoverDef + (poweruplevel - (data.color - 1) * 10) * data.addHitRecoverDef;

            //洗练增加的属性
            if (refinelevel > 0)
            {
                // Refine rows are keyed by profession * 100 + refine level, so profession 2 at
                // refine 7 reads row 207. A missing row leaves the power-up stats unchanged, and a
                // refine level of 0 or below skips the lookup.
                int strid = data.profession * 100 + refinelevel;
                WeaponrefineTable refine_data = TableManager.GetTableData((int)TableID.WeaponrefineTableID, strid) as WeaponrefineTable;
                if (refine_data != null)
                {
                    att += refine_data.addAtt;
                    def += refine_data.addDef;
                    hp += refine_data.addHP;
                    crit += refine_data.addCrit;
                    critdef += refine_data.addCritDef;
                    hit += refine_data.addHitRecover;
                    hitdef += refine_data.addHitRecoverDef;
                }
            }
            attr.Attack = att;
            attr.Defense = def;
            attr.Hp = hp;
            attr.Crit = crit;
            attr.CritDef = critdef;
            attr.HitRecover = hit;
            attr.HitRecoverDef = hitdef;
        }
        return attr;
    }

    /// <summary>
    /// 获取战力
    /// </summary>
    /// <returns>The FC.</returns>
    /// <param name="attack">Attack.</param>
    /// <param name="defense">Defense.</param>
    /// <param name="hp">Hp.</param>
    /// <param name = "skillscore">Skillscore.</param>
    public static int GetFCFromAttrs(int attack, int defense, int hp, int skillscore = 0)
    {
        // Crit and hit-recover stats do not count toward the score. Example: attack 120, defense
        // 50 and hp 1000 give 1200 + 500 + 1000 = 2700.
        return attack*ATTACKFC + defense*DEFENSEFC + hp+ skillscore;
    }

    /// <summary>
    /// 获取装备战力
    /// </summary>
    /// <returns>The equip FC.</returns>
    /// <param name="equipid">Equipid.</param>
    public static int GetWeaponFC(int equipid, int profession)
    {
        int fc = 0;
        // Stats come from the owned copy's power-up and refine levels. If the player does not own
        // the item, the score is 0.
        Equipment equip = ItemDataManager.Instance.GetEquipFromID(equipid);
        EquipTable data = TableManager.GetTableData((int)TableID.EquipTableID, equipid) as EquipTable;
        if (equip != null)
        {
            EquipAttrs attr = CommonMethodMgr.GetEquipAllAttrs(data, equip.PowerUpLevel, equip.RefineLevel);
            fc = CommonMethodMgr.GetFCFromAttrs(attr.Attack, attr.Defense, attr.Hp);
        }
        // Integer division drops the last digit, so 2700 becomes 270.
        return fc/10;
    }

    /// <summary>
    /// 获取时装战力
    /// </summary>
    /// <returns>The fashion FC.</returns>
    /// <param name="fashionid">Fashionid.</param>
    public static int GetFashionFC(int fashionid)
    {
        int fc = 0;
        EquipTable data = TableManager.GetTableData((int)TableID.EquipTableID, fashionid) as EquipTable;
        if (data != null)
        {
            // Fashion items use only the table's base stats, with no power-up or refine scaling. A
            // missing row gives 0.
            fc = CommonMethodMgr.GetFCFromAttrs(data.baseAtt, data.baseDef, data.baseHp);
        }
        return fc /10;
    }

    /// <summary>
    /// 获取物品框正常状态下的Sprite
    /// </summary>
    /// <returns>The item frame from color.</returns>
    /// <param name="color">Color.</param>
    public static string GetItemFrameFromColor(int color)
    {
        // Frame sprite names end in the grade number; grade 3 gives common_bg_iocn03.
        return "common_bg_iocn0" + color.ToString();
    }

    /// <summary>
    /// 根据装备id获取装备颜色
    /// </summary>
    /// <returns>The equip color.</returns>
    /// <param name="equipid">Equipid.</param>
    public static List<Color> GetEquipColor(int equipid)
    {
        List<Color> colorlist = new List<Color>();
        // The grade comes from the owned equipment instance. An item not in the inventory, or a
        // grade outside 1-7, gives an empty list.
        Equipment equip = ItemDataManager.Instance.GetEquipFromID(equipid);
        if (equip != null)
        {
            switch (equip.Color)
            {
                case 1:
                    // Each grade adds exactly three colours. They are written as 0-255 channel
                    // values divided by 255 to fit Unity's 0-1 range.
                    colorlist.Add(new Color(244.0f / 255, 244.0f / 255, 244.0f / 255));
                    colorlist.Add(new Color(185.0f / 255, 185.0f / 255, 185.0f / 255));
                    colorlist.Add(new Color(54.0f / 255, 54.0f / 255, 54.0f / 255));
                    break;
                case 2:
                    colorlist.Add(new Color(232.0f / 255, 220.0f / 255, 157.0f / 255));
                    colorlist.Add(new Color(181.0f / 255, 142.0f / 255, 51.0f / 255));
                    colorlist.Add(new Color(128.0f / 255, 74.0f / 255, 15.0f / 255));
                    break;
                case 3:
                    colorlist.Add(new Color(175.0f / 255, 240.0f / 255, 43.0f / 255));
                    colorlist.Add(new Color(34.0f / 255, 170.0f / 255, 8.0f / 255));
                    colorlist.Add(new Color(0.0f / 255, 70.0f / 255, 110.0f / 255));
                    break;
                case 4:
                    colorlist.Add(new Color(86.0f / 255, 210.0f / 255, 252.0f / 255));
                    colorlist.Add(new Color(27.0f / 255, 107.0f / 255, 246.0f / 255));
                    colorlist.Add(new Color(0.0f / 255, 44.0f / 255, 110.0f / 255));
                    break;
                case 5:
                    colorlist.Add(new Color(251.0f / 255, 147.0f / 255, 231.0f / 255));
                    colorlist.Add(new Color(242.0f / 255, 54.0f / 255, 188.0f / 255));
                    colorlist.Add(new Color(85.0f / 255, 0.0f / 255, 120.0f / 255));
                    break;
                case 6:
                    colorlist.Add(new Color(251.0f / 255, 219.0f / 255, 63.0f / 255));
                    colorlist.Add(new Color(241.0f / 255, 143.0f / 255, 21.0f / 255));
                    colorlist.Add(new Color(106.0f / 255, 37.0f / 255, 0.0f / 255));
                    break;
                case 7:
                    colorlist.Add(new Color(250.0f / 255, 96.0f / 255, 65.0f / 255));
                    colorlist.Add(new Color(237.0f / 255, 28.0f / 255, 19.0f / 255));
                    colorlist.Add(new Color(100.0f / 255, 4.0f / 255, 0.0f / 255));
                    break;
                default:
                    break;
            }
        }
        return colorlist;
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="Type">Type.</param>
    /// <param name="Neednum">Neednum.</param>
    public static bool UseCoin( MoneyType Type,int Neednum)
    {
        // Only MoneyType.Zuan and MoneyType.Gold can be spent here. Any other type returns false
        // without touching balances or opening any UI.
        if (Type == MoneyType.Zuan|| Type == MoneyType.Gold)
        {
            if (ItemDataManager.Instance.GetPlayerMoneyNum(Type) >= Neednum)
            {
                // The deduction is passed as a negative delta. Returning true tells the caller the
                // cost is already paid.
                ItemDataManager.Instance.UpdatePlayerMoney(Type, -Neednum);
                return true;
            }
            else
            {

                // On a shortfall nothing is deducted. If the SDK's ShowPopup returns true, window
                // 12 opens with the money type as its argument; otherwise the SDK buy flow for
                // that type starts. Either way the caller gets false.
                if (Singleton<SDKManager>.Instance.ShowPopup())
                {
                    WindowManager.OpenWindow(12, new object[] { Type });
                }
                else
                {
                    if (Type == MoneyType.Zuan)
                    {
                        Singleton<SDKManager>.Instance.BuyDiamodMoney();
                    }
                    else if (Type == MoneyType.Gold)
                    {
                        Singleton<SDKManager>.Instance.BuyGoldMoney();
                    }
                }
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取获取金币钻石的显示值
    /// </summary>
    /// <returns>The coin number.</returns>
    /// <param name="num">Number.</param>
    public static string GetCoinNum(int num)
    {
        string szText = string.Empty;
        // Amounts of 10000 and up are shown in whole units of ten thousand plus a localized
        // suffix. Integer division truncates, so 25999 shows as 2 plus the suffix. Smaller and
        // negative values print unchanged.
        if (num >= 10000)
        {
            szText = (num / 10000).ToString() + Localization.Get("TenThousand");
        }
        else
        {
            szText = num.ToString();
        }
        return szText;
    }

    /// <summary>
    /// 根据Moneytype获取道具id
    /// </summary>
    /// <returns>The money I dfrom type.</returns>
    /// <param name="type">Type.</param>
    public static int GetMoneyIDFromType(MoneyType type)
    {
        // This is the inverse of GetMoneyTypeFromID for Gold, Zuan and Power. Any other type
        // returns 0.
        int id = 0;
        if (type == MoneyType.Gold)
        {
            id = 1020000;
        } 
        else if (type == MoneyType.Zuan)
        {
            id = 1010000;
        }
        else if (type == MoneyType.Power)
        {
            id = 1030000;
        }
        return id;
    }

    /// <summary>
    /// 根据道具ID获取道具类型
    /// </summary>
    /// <returns>The money type from I.</returns>
    /// <param name="itemid">Itemid.</param>
    public static MoneyType GetMoneyTypeFromID(int itemid)
    {
        // Item ids that match none of the three money items map to MoneyType.None.
        if (itemid == 1020000)
        {
            return MoneyType.Gold;
        }
        else if (itemid == 1010000)
        {
            return MoneyType.Zuan;
        }
        else if (itemid == 1030000)
        {
            return MoneyType.Power;
        }
        else
        {
            return MoneyType.None;
        }
    }

    /// <summary>
    /// 根据类型获取MoneyType
    /// </summary>
    /// <returns>The money type from type.</returns>
    /// <param name="type">Type.</param>
    public static MoneyType GetMoneyTypeFromType(int type)
    {
        // Numeric type codes 1, 2 and 3 map to Gold, Zuan and RMB.
        switch (type)
        {
            case 1:
                return MoneyType.Gold;
            case 2:
                return MoneyType.Zuan;
            case 3:
                return MoneyType.RMB;
            default:
                return MoneyType.None;
        }

    }

    /// <summary>
    /// 获取不同类型货币Icon
    /// </summary>
    /// <returns>The money icon.</returns>
    /// <param name="type">Type.</param>
    public static string GetMoneyIcon(MoneyType type)
    {
        string szSprite = string.Empty;
        if (type == MoneyType.Gold)
        {
            szSprite = "commmon_img_gold";
        } 
        else if (type == MoneyType.Power)
        {
            szSprite = "commmon_img_tili";
        }
        else if (type == MoneyType.Zuan)
        {
            szSprite = "commmon_img_zuan";
        }
        else
        {
            // Every type not listed above, including None and RMB, falls back to this sprite.
            szSprite = "common_img_01_rmb";
        }
        return szSprite;
    }

    /// <summary>
    /// 切换控件状态
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="active">Active.</param>
    public static void ChangeButtonSprite(GameObject obj,bool active)
    {
        // GetComponentInChildren also checks obj itself and takes the first UISprite it finds, so
        // obj must not be null.
        UISprite button_name = obj.GetComponentInChildren<UISprite>();
        if (button_name != null)
        {
            if (active)
            {
                // Only the final character of the current sprite name is swapped: btn_ok_p becomes
                // btn_ok_n when active and changes back when inactive. An empty sprite name makes
                // Substring throw, so the name must already end in a one-character state suffix.
                button_name.spriteName = button_name.spriteName.Substring(0, button_name.spriteName.Length - 1) + "n";
            }
            else
            {
                button_name.spriteName = button_name.spriteName.Substring(0, button_name.spriteName.Length - 1) + "p";
            }
        }
    }

    public static Vector3 UIScaleFit
    {
        // A new vector is built on each read, so callers cannot alter a shared value.
        get { return new Vector3(320, 320, 320); }
    }

    /// <summary>
    /// 获取方头像
    /// </summary>
    /// <returns>The square head sprite.</returns>
    /// <param name="Profession">Profession.</param>
    public static string GetSquareHeadSprite(int Profession, int Actived)
    {
        string sprite = string.Empty;
        // Professions 1-5 each have an active sprite and an inactive one ending in 0. An Actived
        // value above zero picks the active sprite, and an unknown profession returns an empty
        // string.
        switch (Profession)
        {
            case 1:
                if (Actived > 0)
                {
                    sprite = "common_img_zhuzhuxia";
                }
                else
                {
                    sprite = "common_img_zhuzhuxia0";
                }
                break;
            case 2:
                if (Actived > 0)
                {
                    sprite = "common_img_chaorenqiang";
                }
                else
                {
                    sprite = "common_img_chaorenqiang0";
                }
                break;
            case 3:
                if (Actived > 0)
                {
                    sprite = "common_img_feifei";
                }
                else
                {
                    sprite = "common_img_feifei0";
                }
                break;
            case 4:
                if (Actived > 0)
                {
                    sprite = "common_img_xiaodandan";
                }
                else
                {
                    sprite = "common_img_xiaodandan0";
                }
                break;
            case 5:
                if (Actived > 0)
                {
                    sprite = "common_img_bobi";
                }
                else
                {
                    sprite = "common_img_bobi0";
                }
                break;
            default:
                break;
        }
        return sprite;
    }

    /// <summary>
    /// 获取头像
    /// </summary>
    /// <returns>The head sprite.</returns>
    /// <param name="Profession">Profession.</param>
    public static string GetHeadSprite(int Profession, int Actived)
    {
        string sprite = string.Empty;
        // Uses the same profession mapping as GetSquareHeadSprite, but with _n and _d suffixes for
        // the active and inactive states.
        switch (Profession)
        {
            case 1:
                if (Actived > 0)
                {
                    sprite = "common_imgo_zhuzhuxia_n";
                }
                else
                {
                    sprite = "common_imgo_zhuzhuxia_d";
                }
                break;
            case 2:
                if (Actived > 0)
                {
                    sprite = "common_imgo_chaorenqiang_n";
                }
                else
                {
                    sprite = "common_imgo_chaorenqiang_d";
                }
                break;
            case 3:
                if (Actived > 0)
                {
                    sprite = "common_imgo_feifei_n";
                }
                else
                {
                    sprite = "common_imgo_feifei_d";
                }
                break;
            case 4:
                if (Actived > 0)
                {
                    sprite = "common_imgo_xiaodaidai_n";
                }
                else
                {
                    sprite = "common_imgo_xiaodaidai_d";
                }
                break;
            case 5:
                if (Actived > 0)
                {
                    sprite = "common_imgo_bobi_n";
                }
                else
                {
                    sprite = "common_imgo_bobi_d";
                }
                break;
            default:
                break;
        }
        return sprite;
    }
       

    #region TIPS_WINDOW

    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="id">Identifier.</param>
    /// <param name="num">Number.</param>
    public static void CreateItemTipsWindow(TipsType type,int id = 0,int num = 0)
    {
        string szText = string.Empty;
        string szItemTips = string.Empty;
        // Both item tips fill the {0} placeholder of the localized template with the coloured item
        // text from GetItemTipsFromID. Every other TipsType shows the VIP-level text and ignores
        // id and num.
        if (type == TipsType.GetNewItem)
        {
            szText = Localization.Get("TIPS_GetNewItem");
            szItemTips = GetItemTipsFromID(id, num);
            szText = szText.Replace("{0}", szItemTips);
        } 
        else if (type == TipsType.NotEnoughItem)
        {
            szText = Localization.Get("TIPS_ResourceShortage");
            szItemTips = GetItemTipsFromID(id, num);
            szText = szText.Replace("{0}", szItemTips);
        }
        else
        {
            szText = Localization.Get("TIPS_VipLvlLow");
        }
        // Asset 20022 is loaded as the tips prefab and cloned, so each call spawns its own tip
        // window.
        GameObject itemtipswindow = ResourceMgr.LoadAsset(20022, typeof(GameObject)) as GameObject;
        GameObject tipswindow = GameObject.Instantiate(itemtipswindow) as GameObject;
        // Assigning transform.parent keeps the world position. The local position, rotation and
        // scale are reset afterwards so the window sits at the panel's origin at unit scale.
        tipswindow.transform.parent = WindowManager.Instance.CommonPannel;
		tipswindow.transform.localPosition = Vector3.zero;
		tipswindow.transform.localRotation = Quaternion.identity;
        tipswindow.transform.localScale = Vector3.one;
        // The prefab must carry a SuspendTipsWindow component, or the next line throws.
        SuspendTipsWindow SuspendTipsWND = tipswindow.GetComponent<SuspendTipsWindow>();
        SuspendTipsWND.SetWindowText(szText);
    }

    /// <summary>
    /// 弹出提示框 字符串版本
    /// </summary>
    /// <param name="text">Text.</param>
    public static void CreateItemTipsWindow(string text)
    {
        // These are the same spawning steps as the TipsType overload, and the caller's text is
        // shown exactly as given.
        GameObject itemtipswindow = ResourceMgr.LoadAsset(20022, typeof(GameObject)) as GameObject;
        GameObject tipswindow = GameObject.Instantiate(itemtipswindow) as GameObject;
        tipswindow.transform.parent = WindowManager.Instance.CommonPannel;
        tipswindow.transform.localPosition = Vector3.zero;
        tipswindow.transform.localRotation = Quaternion.identity;
        tipswindow.transform.localScale = Vector3.one;
        SuspendTipsWindow SuspendTipsWND = tipswindow.GetComponent<SuspendTipsWindow>();
        SuspendTipsWND.SetWindowText(text);
    }

    #endregion

    /// <summary>
    /// 获取道具提示信息
    /// </summary>
    /// <returns>The item tips from I.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="num">Number.</param>
    public static string GetItemTipsFromID(int id, int num)
    {
        string texts = string.Empty;
        string szItemColor = string.Empty;
        PropTable data = TableManager.GetTableData((int)TableID.PropTableID, id) as PropTable;
        if (data != null)
        {
            // Item grades 0-6 map to NGUI [RRGGBB] colour tags. Other grades leave the text
            // uncoloured, but the closing [-] is still added.
            switch (data.color)
            {
                case 0:
                    szItemColor = "[525F6B]";
                    break;
                case 1:
                    szItemColor = "[C56D21]";
                    break;
                case 2:
                    szItemColor = "[4AA406]";
                    break;
                case 3:
                    szItemColor = "[2C81EA]";
                    break;
                case 4:
                    szItemColor = "[F03CBE]";
                    break;
                case 5:
                    szItemColor = "[F24F0F]";
                    break;
                case 6:
                    szItemColor = "[DC1B1A]";
                    break;
                default:
                    break;
            }
            // A positive count is appended after an x: a grade 2 item named Potion with num 3
            // gives [4AA406]Potionx3[-]. A missing PropTable row returns an empty string.
            if (num > 0)
            {
                texts = szItemColor + data.name + "x" + (num).ToString() + "[-]";
            } 
            else
            {
                texts = szItemColor + data.name + "[-]";
            }
        }
        return texts;
    }

    /// <summary>
    /// 从道具ID获取Icon
    /// </summary>
    /// <returns>The item icon form identifier.</returns>
    /// <param name="id">Identifier.</param>
    public static string GetItemIconFormId(int id)
    {
        PropTable data = TableManager.GetTableData((int)TableID.PropTableID, id) as PropTable;
        if (data != null)
        {
            return data.icon;
        }
        // Null, not an empty string, signals an unknown item id.
        return null;
    }

    /// <summary>
    /// 根据秒数获取时间
    /// </summary>
    /// <returns>The date time by seconds.</returns>
    /// <param name="seconds">Seconds.</param>
    public static System.DateTime GetDateTimeBySeconds(double seconds)
    {
        // The pattern holds only fixed digits and separators, so the current time does not affect
        // it and the parsed base is midnight on 2000-01-01 in local time. Seconds are counted from
        // that base, which makes this the inverse of ConvertTimeToSeconds.
        return System.DateTime.Parse(System.DateTime.Now.ToString("2000-01-01 00:00:00")).AddSeconds(seconds);
    }

    /// <summary>
    /// 根据天数天获取时间
    /// </summary>
    /// <returns>The date time by day.</returns>
    /// <param name="days">Days.</param>
    public static System.DateTime GetDateTimeByDays(double days)
    {
        // Uses the same fixed-pattern approach with a 1970-01-01 base, counting days. It is the
        // inverse of ConvertTimeToDays.
        return System.DateTime.Parse(System.DateTime.Now.ToString("1970-01-01")).AddDays(days);
    }

    /// <summary>
    /// 将时间转换为秒s
    /// </summary>
    /// <returns>The time to seconds.</returns>
    public static int ConvertTimeToSeconds()
    {
        DateTime timeNow = System.DateTime.Now;
        DateTime timeStart = System.DateTime.Parse(System.DateTime.Now.ToString("2000-01-01 00:00:00"));
        TimeSpan timeSpan = timeNow - timeStart;
        // Returns whole seconds since 2000-01-01 00:00 local time, truncated by the int cast.
        // Equipment TimeOut values are stored in this form.
        int seconds = (int)timeSpan.TotalSeconds;
        return seconds;
    }

    /// <summary>
    /// 将时间转换为天
    /// </summary>
    /// <returns>The time to days.</returns>
    public static int ConvertTimeToDays()
    {
        DateTime timeNow = System.DateTime.Now;
        DateTime timeStart = System.DateTime.Parse(System.DateTime.Now.ToString("1970-01-01"));
        TimeSpan timeSpan = timeNow - timeStart;
        // Returns whole days since 1970-01-01, truncated, so at 18:00 on day N the result is still
        // N.
        int days = (int)timeSpan.TotalDays;
        return days;
    }

    /// <summary>
    /// 获取两个时间的差值
    /// </summary>
    /// <returns>The time difference value.</returns>
    /// <param name="time">Time.</param>
    public static TimeSpan GetTimeDifferenceValue(System.DateTime time)
    {
        System.DateTime TempTime = DateTime.Now;
        // The result is positive when time lies in the past and negative when it lies in the
        // future.
        TimeSpan ts = TempTime - time;
        return ts;
    }

    /// <summary>
    /// 获取签到页面状态
    /// </summary>
    public static List<int> CheckSigninPageState()
    {
        int VipLvl = Player.Instance.VipLevel;
        List<int> list = new List<int>();
        // Walks VIP levels from the player's current level down to 0, so levels come out in
        // descending order. Levels without a sign-in record are skipped.
        for (int i = VipLvl; i >= 0; i--)
        {
            Cmd.SigninDate TempData = SigninDataManager.Instance.GetSigninDateFromLevel(i);
            if (TempData != null)
            {
                // LastSigninDay is a day count from 1970, so lastsignTime is midnight of that day
                // and the span reaches one full day at the next midnight. Example: signed
                // yesterday and now 00:30 today gives 1.02 days, truncated to 1, so the level is
                // listed; signed today gives 0, so it is not.
                DateTime lastsignTime = CommonMethodMgr.GetDateTimeByDays(TempData.LastSigninDay);
                TimeSpan tempspan = CommonMethodMgr.GetTimeDifferenceValue(lastsignTime);
                int duringdays = (int)tempspan.TotalDays;
                if (duringdays > 0)
                {
                    list.Add(i);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 增加时装
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="days">Days.</param>
    public static void AddFashion(int id,int days)
    {
        // The EquipTable row and the hero for its profession are used without null checks, so id
        // must name an existing equipment row.
        EquipTable data = TableManager.GetTableData((int)TableID.EquipTableID, id) as EquipTable;
        Hero attrhero = Player.Instance.GetSpecificHero(data.profession);
        #region 如果已激活，穿上时装
        // Only a hero whose enable attribute is 1 gets the fashion model and current-fashion id
        // applied at once. The item is granted in either case.
        if (attrhero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 1)
        {
            attrhero.AddOrUpdateEquipment(EquipmentPart.Body, data.modelresource);
            attrhero.CharacterAttribute.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_CUR_FASHION_ID, data.id);
        }
        #endregion

        #region 如果时间为-1则直接临时添加
        if (days < 0)
        {
            // A timeout of -1 makes Equipment.CheckEquipActive treat the item as active with no
            // expiry.
            ItemDataManager.Instance.AddEquipByID(id, 1, 0, -1);
        } 
        #endregion

        #region 永久服装
        else
        {
            // For a timed grant there are three cases. An owned, active item with a non-negative
            // timeout has it pushed forward by days * 86400 seconds, so 3 days adds 259200. An
            // owned item with a negative timeout gets nothing added. An inactive or unowned item
            // is added with the current time as its timeout, which CheckEquipActive keeps active
            // for the next seven days.
            Equipment equip = ItemDataManager.Instance.GetEquipFromID(id);
            if (equip != null)
            {
                // Refreshes IsActive against the clock before it is read, because the stored flag
                // may be out of date.
                equip.CheckEquipActive();
                if (equip.IsActive)
                {
                    if (equip.TimeOut >= 0)
                    {
                        int timeout = (equip.TimeOut + 86400 * days);
                        ItemDataManager.Instance.AddEquipByID(id, 1, 0, timeout);
                    }
                }
                else
                {
                    int curtime = CommonMethodMgr.ConvertTimeToSeconds();
                    ItemDataManager.Instance.AddEquipByID(id, 1, 0, curtime);
                }
            }
            else
            {
                int curtime = CommonMethodMgr.ConvertTimeToSeconds();
                ItemDataManager.Instance.AddEquipByID(id, 1, 0, curtime);
            }
        } 
        #endregion

        //重新计算属性
        Player.Instance.CalculateCharacterAttr(data.profession);
    }

    /// <summary>
    /// Resolves one bullet hit. It computes damage from the attacker's and target's attributes and
    /// the bullet's damage rule, then lowers the target's HP and rage. It updates combo and damage
    /// totals when the target is an enemy, broadcasts hit messages and shows the floating number. A
    /// skillLevel of 1 applies no per-level growth.
    /// </summary>
    public static void CalculateCharacterHurt(CharacterAttr attackerAttr,CharacterAttr beHitAttr,BulletAttr bulletAttr,Vector3 pos,int skillLevel = 1)
    {
        bool isStrike = false;
        //计算伤害
        BulletTable table = (BulletTable)TableManager.GetTableData((int)TableID.BulletTableID, bulletAttr.ID);
        // Without a BulletTable row, or with a missing or zero damage rule id, the hit does
        // nothing: HP is unchanged and nothing is shown.
        if(table == null)
        {
            return;
        }
        SkilldamageTable tableRule = (SkilldamageTable)TableManager.GetTableData((int)TableID.SkilldamageTableID, table.bulletDamageID);
        if(tableRule == null || table.bulletDamageID == 0)
        {
            return;
        }
        float Damage = UnityEngine.Random.Range(500, 1000);
        float defense = beHitAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_DEFENCE];
        float FinalCritDef = beHitAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT_DEFENSE];
        float Attack = attackerAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_ATTACK];

        // Skill-scaled attack = attack * (attackAddPct + attackAddPctUpPerLv * (level - 1)) / 100
        // + skillBasedDamage + skillBasedDamageUpPerLv * (level - 1). Example: attack 1000 with
        // 120 and 10 percent at level 3 gives 1000 * 1.4 = 1400, plus flat 50 + 5 * 2 = 60, for
        // 1460.
        Attack = Attack * (tableRule.attackAddPct*0.01f + tableRule.attackAddPctUpPerLv *0.01f* (skillLevel - 1)) +
                 tableRule.skillBasedDamage + tableRule.skillBasedDamageUpPerLv *(skillLevel - 1);
        float Critical_Strike = attackerAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT];

        // Crit chance = crit / (target crit defense + 10000), capped at 0.75. Example: crit 3000
        // against crit defense 2000 gives 0.25.
        float critical_probability = Critical_Strike / (FinalCritDef + 10000);
        critical_probability = critical_probability >= 0.75f ? 0.75f : critical_probability;
        //伤害公式修改
        if (attackerAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_JOB] >= 1 && attackerAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_JOB] <= 4)
        {
            
            // Attack above 1.25 times defense deals the difference; otherwise damage is 20% of
            // attack. Example: 1460 against defense 1000 gives 460, while against defense 1200
            // (threshold 1500) it gives 292.
            if (Attack > 1.25f * defense)
            {
                Damage = Attack - defense;
            }
            else
            {
                Damage = 0.2f * Attack;
            }
        }
        else
        {
            if (Attack >  1.25f * defense)
            {
                Damage = Attack - defense;
            }
            else
            {
                // For jobs outside 1-4 the formula is the same, but the 20% case is truncated to a
                // whole number.
                Damage = (int)(0.2f * Attack);
            }
        }

        //判断暴击
        if (UnityEngine.Random.Range(1f, 10000f) <= critical_probability * 10000)
        {
            // A roll in 1-10000 at or below chance * 10000 is a crit. The crit multiplier
            // attribute is stored in tenths, so a value of 15 multiplies damage by 1.5.
            Damage = Damage * attackerAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_CRIT_TIMES] * 0.1f;
            isStrike = true;
        }
            
        // Final damage applies a random 95-105% spread and a further 0.1 scale, then truncates.
        // Example: 460 with a 100% roll gives 46.
        int ResultDamage = (int)((UnityEngine.Random.Range(0f, 1f) * 10.0f + 95.0f) * 0.01f * Damage*0.1f);  //单个子弹攻击力
        int oldHP = beHitAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_HP];
        // HP is floored at 0 and never goes negative.
        beHitAttr.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_HP, oldHP - ResultDamage > 0 ? oldHP - ResultDamage : 0);
        // From here on ResultDamage holds the damage actually dealt, capped at the remaining HP.
        // This is the number displayed and added to the damage totals.
        ResultDamage = ResultDamage > oldHP ? oldHP : ResultDamage;
        BattleWordAttr wordAttr = new BattleWordAttr();
        // The floating number starts just above the target's box top with random jitter (x ±0.7, y
        // and z ±0.2). It is then shifted by the current hero's crit offset or normal hurt offset.
        wordAttr.pos = new Vector3(pos.x + UnityEngine.Random.Range(-0.7f, 0.7f), pos.y + beHitAttr.Character.BoxSize.y + 0.5f + UnityEngine.Random.Range(-0.2f, 0.2f), pos.z + UnityEngine.Random.Range(-0.2f, 0.2f));
        wordAttr.pos += (isStrike==true ? Player.Instance.CurHero.CriticalPosition : Player.Instance.CurHero.HurtPosition);
        wordAttr.value = ResultDamage;

        //更新连击数数值
        BattleWordAttr wordAttr2 = new BattleWordAttr();
        // The combo counter is anchored to the current hero, not to the target.
        wordAttr2.pos = Player.Instance.CurHero.CatchedTrans.position + Player.Instance.CurHero.HitComboPosition;

        // Rage is held in tenths: it is read divided by 10, reduced by the damage dealt and stored
        // back times 10. Example: rage 5000 with 46 damage gives 500 - 46 = 454, stored as 4540.
        // The result is not clamped at zero.
        int value = (int)((beHitAttr.AttrMap[(int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE] * 0.1f) - ResultDamage);
        wordAttr2.type = WordType.Combo;
        beHitAttr.SetAttribute((int)ACTOR_ATTR_ID.ACTOR_ATTR_RAGE, value * 10);
        //判断是否是怪物
        if (beHitAttr.Character.RoleType == CharacterType.Enemy)
        {
            wordAttr.type = WordType.MonsterDecrease;
            if (isStrike)
            {
                wordAttr.type = WordType.MonsterStrikeDecrease;
            }
            if (((Enemy)beHitAttr.Character).MonsterType == Enemy.EnemyType.Boss)
            {
                // Every hit on a boss broadcasts message 120015u.
                Messenger.Broadcast(120015u);
            }
            // Stopping the timer before restarting it means ClearHitCombo runs only 2 seconds
            // after the latest enemy hit. Hits closer together than that keep adding to HitCombo.
            TimerManager.StopTimer(Player.Instance.CurHero.ClearHitCombo);
            Player.Instance.CurHero.HitCombo++;
            Player.Instance.CurHero.NormalAttackAdd();
            TimerManager.StartTimer(Player.Instance.CurHero.ClearHitCombo, 2.0f);
            wordAttr2.value = Player.Instance.CurHero.HitCombo;

            BattleManager.Instance.ChangeCombo(wordAttr2);
            beHitAttr.Character.StopNavMeshAgent();

            // Per-attacker totals keyed by RoleID add up the capped damage, so overkill is not
            // counted.
            if (!GameCoreController.Instance.HerosHurtValue.ContainsKey(attackerAttr.Character.RoleID))
            {
                GameCoreController.Instance.HerosHurtValue.Add(attackerAttr.Character.RoleID, wordAttr.value);
            }
            else
            {
                GameCoreController.Instance.HerosHurtValue[attackerAttr.Character.RoleID] += wordAttr.value;
            }
        }
        //受伤者为玩家
        else if (beHitAttr.Character.RoleType == CharacterType.Hero)
        {
            wordAttr.type = WordType.CharacterDecrease;

            // Hits on a hero broadcast message 120012u. Role types other than Enemy and Hero leave
            // the word type at its default.
            Messenger.Broadcast(120012u);
        }
        // Zero damage, such as a hit on a target already at 0 HP, shows no number.
        if (wordAttr.value > 0)
        {
            UIView.instance.ShowWord(wordAttr);
        }
    }

    /// <summary>
    /// 大招加血
    /// </summary>
    /// <param name="Attr"></param>
    /// <param name="value"></param>
    /// <param name="pos"></param>
    public static void AddHP(CharacterAttr Attr, int value, Vector3 pos)
    {
        BattleWordAttr wordAttr = new BattleWordAttr();
        // Only shows a heal number at the top of the target's box, offset by the hero's add-HP
        // position. This method does not change HP.
        wordAttr.pos = new Vector3(pos.x, pos.y + Attr.Character.BoxSize.y + Attr.Character.BoxCenter.y, pos.z);
        wordAttr.pos += Player.Instance.CurHero.AddHPPosition;
        wordAttr.type = WordType.CharacterIncrease;
        wordAttr.value = value;
        UIView.instance.ShowAddHP(wordAttr);
    }
    /// <summary>
    /// buff掉血
    /// </summary>
    /// <param name="Attr"></param>
    /// <param name="value"></param>
    /// <param name="pos"></param>
    public static void BuffFallHP(CharacterAttr Attr, int value, Vector3 pos)
    {
        BattleWordAttr wordAttr = new BattleWordAttr();
        // This is display only and does not change HP; it places a damage number at the box top
        // using the hero's hurt offset.
        wordAttr.pos = new Vector3(pos.x, pos.y + Attr.Character.BoxSize.y + Attr.Character.BoxCenter.y, pos.z);
        wordAttr.pos += Player.Instance.CurHero.HurtPosition;
        wordAttr.type = WordType.CharacterDecrease;
        wordAttr.value = value;
        UIView.instance.ShowBuffFallHP(wordAttr);
    }

    /// <summary>
    /// 第一次战斗切换镜头修改主角数据，与界面发生改变相一致
    /// </summary>
    public static void CheckBattleSequenceHero()
    {
        List<Hero> GetHero = Player.Instance.BattleSequenceHero;
        // Runs only while no battle order exists yet. Once BattleSequenceHero is set, the method
        // does nothing.
        if (GetHero == null)
        {
            List<Hero> TempHero = Player.Instance.GetHeroList();//已满足条件的角色
            List<Hero> TempListHero = new List<Hero>();//存储已满足条件的角色
            int size = TempHero.Count;
            for (int i = 0; i < size; i++)
            {
                if (TempHero[i].CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 1)
                {
                    TempListHero.Add(TempHero[i]);
                }
            }
            // Enabled heroes are ordered by fighting value, highest first, and the top three fill
            // battle slots 1, 2 and 3 by JobID. With fewer than three heroes, the remaining slots
            // are not touched.
            TempListHero.Sort(ListSort);
            size = TempListHero.Count;
            for (int i = 0; i < size; i++)
            {
                if (i < 3)
                {
                    Player.Instance.SetGoBattleCharacter(TempListHero[i].JobID, i + 1);
                }
            }
        }
    }

    /// <summary>
    /// Comparator for the sort above. It returns -1 to put A first when A's fighting value is
    /// higher, returns 1 for ties and lower values, and returns 0 when either hero is null.
    /// </summary>
    static int ListSort(Hero A,Hero B)
    {
        if (A == null || B == null)
        {
            return 0;
        }
        if (A.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_FIGHTING) > B.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_FIGHTING))
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
