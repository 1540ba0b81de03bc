/*
 * Keeps the player's inventory in memory behind a singleton that is created on first access. It
 * holds two lists: stackable common items, which also hold the money balances, and equipment. Each
 * list is saved through XmlConvert under its own key. Init registers the level-up listener and
 * then loads both lists, and it builds a starter inventory when neither list was saved. Add,
 * upgrade and money methods change a list and then write it back, unless a caller turns autosave
 * off and saves once at the end. Power-up and refine steps look up tables, replace the equipment,
 * deduct money, recalculate attributes and broadcast the hint flags, in that order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Cmd;
using UnityEngine;

public class ItemDataManager
{
    private static ItemDataManager _ItemDataManager;
    /// <summary>
    /// -1 marks the value as not set; any other value is returned by MaxPotionID as is.
    /// </summary>
    private int _MaxPotionID = -1;

    private List<CommonItem> CommonItemlist = new List<CommonItem>();
    private List<Equipment> Equipslist = new List<Equipment>();

    public static ItemDataManager Instance
    {
        get
        {
            if (_ItemDataManager == null)
            {
                _ItemDataManager = new ItemDataManager();
            }
            return _ItemDataManager;
        }
    }

    /// <summary>
    /// While the backing field is -1, every read rescans the shop table through GetMaxPotionID,
    /// because the getter does not store what it finds.
    /// </summary>
    public int MaxPotionID
    {
        get
        {
            if (_MaxPotionID != -1)
                return _MaxPotionID;
            else
                return GetMaxPotionID();
        }

        set
        {
            _MaxPotionID = value;
        }
    }

    /// <summary>
    /// Comparer for List.Sort that orders rows by BuyPriority from highest to lowest; a null row
    /// compares equal to anything.
    /// </summary>
    private int ListSort(ShopitemTable A, ShopitemTable B)
    {
        if (A == null || B == null)
        { return 0; }

        if (A.BuyPriority > B.BuyPriority)
        { return -1; }
        else if (A.BuyPriority < B.BuyPriority)
        { return 1; }
        else
        { return 0; }
    }

    /// <summary>
    /// Returns the ItemID of the highest-priority shop row that the player already owns as a common
    /// item, or 0 when none is owned. Example: if rows have priorities 5 and 3 and only the
    /// priority-3 item is in CommonItemlist, that row's ItemID is returned.
    /// </summary>
    private int GetMaxPotionID()
    {
        List<ShopitemTable> ArrayDataDictionary = new List<ShopitemTable>();
        GameObject go = ResourceMgr.LoadAsset(20010, typeof(GameObject), false) as GameObject;
        TableDataDict table_data = TableManager.GetTable((int)TableID.ShopitemTableID);
        foreach (var data in table_data.TableDatas)
        {
            ShopitemTable tableData = data.Value as ShopitemTable;
            {
                // Rows with BuyPriority 0 or below are never candidates.
                if (tableData.BuyPriority > 0)
                {
                    ArrayDataDictionary.Add(tableData);
                }
            }
        }
        ArrayDataDictionary.Sort(ListSort);

        int marlength = ArrayDataDictionary.Count;
        for (int i = 0; i < marlength; i++)
        {
            // Ownership only means an entry exists in CommonItemlist, so an entry whose count is 0
            // still qualifies.
            if (GetItemFromID(ArrayDataDictionary[i].ItemID) != null)
            {
                return ArrayDataDictionary[i].ItemID;
            }
        }
        return 0;

    }

    /// <summary>
    /// Keeps entries matching the profession whose IsActive is set and returns them in a new list,
    /// so adding to the result does not change the inventory.
    /// </summary>
    public List<Equipment> GetCharacterEquipsFromProfession(int profession)
    {
        List<Equipment> characterEquips = new List<Equipment>();
        int length = Equipslist.Count;
        for (int i = 0; i < length; i++)
        {
            if (Equipslist[i].Profession == profession&&Equipslist[i].IsActive)
            {
                characterEquips.Add(Equipslist[i]);
            }
        }
        return characterEquips;
    }

    /// <summary>
    /// Returns the first entry matching both profession and part, or null, and ignores IsActive;
    /// the hint checks below rely on this lookup.
    /// </summary>
    public Equipment GetCharacterEquip(int profession, EquipmentPart part)
    {
        int length1 = Equipslist.Count;
        int partID = (int)part;
        for (int i1 = 0; i1 < length1; i1++)
        {
            if (Equipslist[i1].Profession == profession && Equipslist[i1].PartID == partID)
            { return Equipslist[i1]; }
        }
        return null;
    }
    /// <summary>
    /// Collects every Body-part entry across all professions into a new list.
    /// </summary>
    public List<Equipment> GetAllFashions()
    {
        List<Equipment> characterEquips = new List<Equipment>();
        int length = Equipslist.Count;
        for (int i = 0; i < length; i++)
        {
            if(Equipslist[i].PartID==(int)EquipmentPart.Body)
            {
                characterEquips.Add(Equipslist[i]);
            }
        }
        return characterEquips;
    }

    public enum SaveType
    {
        CommonItem,
        Equips,
        ALL
    }

    /// <summary>
    /// Routes by the first decimal digit of id. A 1 goes to AddAllItemByID with num. A 2 adds
    /// equipment at power-up level 1 and refine level 0, and num plays no part. Any other digit
    /// does nothing. Example: 2011110 starts with 2 and takes the equipment path.
    /// </summary>
    public void AddItemAndEquipByID(int id, int num)
    {
        string idstr = id.ToString();
        int iteminteger = int.Parse(idstr[0].ToString());
        switch (iteminteger)
        {
            case 1:
                {
                    AddAllItemByID(id, num);
                    break;
                }

            case 2:
                {
                    AddEquipByID(id, 1, 0);
                    break;
                }

            default: { break; }

        }
    }

    /// <summary>
    /// Gold, Zuan and Power go through UpdatePlayerMoney so their change message is broadcast;
    /// every other id is stacked as a plain common item.
    /// </summary>
    public void AddAllItemByID(int id, int num)
    {
        MoneyType type = CommonMethodMgr.GetMoneyTypeFromID(id);
        if (type == MoneyType.Gold || type == MoneyType.Zuan || type == MoneyType.Power)
        {
            UpdatePlayerMoney(type, num);
        }
        else
        {
            AddItemByID(id, num);
        }
    }

    /// <summary>
    /// Stacks onto an existing entry with the same ItemID through UpdateCommonItemNum, or appends a
    /// new entry built by ItemFactory; callers pass a negative num to consume. With autosave false,
    /// the change stays in memory until a later SaveData call writes the common-item list.
    /// </summary>
    public void AddItemByID(int id, int num, bool autosave = true)
    {

        int length = CommonItemlist.Count;
        for (int i = 0; i < length; i++)
        {
            if (CommonItemlist[i].ItemID == id)
            {
                CommonItemlist[i].UpdateCommonItemNum(num);
                if (autosave)
                {
                    SaveData(SaveType.CommonItem);
                }
                return;
            }
        }
        // Reached only when no entry has this id, which keeps one entry per ItemID as long as
        // items are added through this method.
        CommonItem NewItem = ItemFactory.CreatItemByID(id, num);
        CommonItemlist.Add(NewItem);
        if (autosave)
        {
            SaveData(SaveType.CommonItem);
        }
    }

    /// <summary>
    /// When an entry with this ItemID already exists, only its timeout is updated and poweruplevel
    /// and refinelevel are not applied; otherwise a new Equipment is created and appended.
    /// </summary>
    public void AddEquipByID(int id, int poweruplevel, int refinelevel, int timeout = 0, bool autosave = true)
    {

        int length2 = Equipslist.Count;
        for (int i2 = 0; i2 < length2; i2++)
        {
            if (Equipslist[i2].ItemID == id)
            {
                Equipslist[i2].UpdateEquipTimeOutValue(timeout);
                if (autosave)
                {
                    SaveData(SaveType.Equips);
                }
                return;
            }
        }
        Equipment Newequip = ItemFactory.CreatEquipByID(id, poweruplevel, refinelevel, timeout);
        Equipslist.Add(Newequip);
        if (autosave)
        {
            SaveData(SaveType.Equips);
        }
    }

    /// <summary>
    /// Swaps CurEquip for NextEquip where an entry shares CurEquip's ItemID, then saves the
    /// equipment list. A matching ItemID is replaced at its index, so the order is kept; a
    /// different ItemID removes CurEquip and appends NextEquip at the end.
    /// </summary>
    public void UpgradeEquips(int Profession, Equipment CurEquip, Equipment NextEquip)
    {
        int length2 = Equipslist.Count;
        for (int i2 = 0; i2 < length2; i2++)
        {
            if (CurEquip.ItemID == Equipslist[i2].ItemID)
            {
                if (CurEquip.ItemID == NextEquip.ItemID)
                {
                    Equipslist[i2] = NextEquip;
                }
                else
                {
                    Equipslist.Remove(CurEquip);
                    Equipslist.Add(NextEquip);
                }
                SaveData(SaveType.Equips);
            }
        }
    }
    /// <summary>
    /// Removes the first entry with the given ItemID and saves; when nothing matches, the list is
    /// left as is and nothing is written.
    /// </summary>
    public void RemoveEquip(int equipid)
    {
        int length = Equipslist.Count;
        for (int i = 0; i < length; i++)
        {
            if (Equipslist[i].ItemID == equipid)
            {
                Equipslist.Remove(Equipslist[i]);
                SaveData(SaveType.Equips);
                return;
            }
        }
    }


    /// <summary>
    /// Linear search that returns the first entry with the id, whatever its count, or null.
    /// </summary>
    public CommonItem GetItemFromID(int id)
    {

        int length3 = CommonItemlist.Count;
        for (int i3 = 0; i3 < length3; i3++)
        {
            if (CommonItemlist[i3].ItemID == id)
            { return CommonItemlist[i3]; }
        }

        return null;
    }

    public Equipment GetEquipFromID(int id)
    {

        int length = Equipslist.Count;
        for (int i = 0; i < length; i++)
        {
            if (Equipslist[i].ItemID == id)
            { return Equipslist[i]; }
        }

        return null;
    }



    //初始化玩家背包信息 经济数据全部归0 
    public void NewPlayerInit()
    {
        // Replaces both lists outright, so anything loaded earlier is dropped.
        CommonItemlist = new List<CommonItem>();
        Equipslist = new List<Equipment>();
        // Adds 25 entries. For i from 1 to 5 the ids step by 1000, so i = 1 gives 2011110,
        // 2021110, 2031110, 2041110 and 2061110; these are the same ids
        // PlayerCharacterMgr.NewPlayerInit assigns to profession i.
        for (int i = 1; i < 6; i++)
        {
            // autosave is false on every add so the data is written once, by the SaveData(ALL)
            // call at the end.
            AddEquipByID(2010110 + i * 1000, 1, 0, 0, false);
            AddEquipByID(2020110 + i * 1000, 1, 0, 0, false);
            AddEquipByID(2030110 + i * 1000, 1, 0, 0, false);
            AddEquipByID(2040110 + i * 1000, 1, 0, 0, false);
            AddEquipByID(2060110 + i * 1000, 1, 0, 0, false);
        }

        AddItemByID(1020000, 1500, false);
        AddItemByID(1010000, 0, false);
        // Reads Player.Instance.MaxStamina, so Player must be ready before a starter inventory is
        // built.
        AddItemByID(1030000, Player.Instance.MaxStamina, false);
        AddItemByID(1043610, 0, false);
        AddItemByID(1044310, 1, false);
        AddItemByID(1041510, 0, false);

        SaveData(SaveType.ALL);

    }
    //获取玩家当前余额
    public int GetPlayerMoneyNum(int type)
    {

        // Casts the integer to MoneyType without a range check and hands it to the typed overload.
        MoneyType mtype = (MoneyType)type;
        return GetPlayerMoneyNum(mtype);
    }
    //获取玩家当前余额
    public int GetPlayerMoneyNum(MoneyType type)
    {

        // Money is stored as a common item whose id comes from CommonMethodMgr.GetMoneyIDFromType;
        // the balance is that item's ItemCount, or 0 when the item is absent.
        int jsLength = CommonItemlist.Count;
        int moneyid = CommonMethodMgr.GetMoneyIDFromType(type);
        for (int i = 0; i < jsLength; i++)
        {
            if (CommonItemlist[i].ItemID == moneyid)
            { return CommonItemlist[i].ItemCount; }
        }
        return 0;
    }

    //更改玩家余额数量
    public void UpdatePlayerMoney(int type, int num)
    {
        MoneyType mtype = (MoneyType)type;
        UpdatePlayerMoney(mtype, num);
    }

    /// <summary>
    /// Applies num as a change to every entry holding the money id, broadcasts the change message
    /// for Gold, Zuan or Power, and saves the common-item list. When no entry holds the id, nothing
    /// changes, but the broadcast and save still happen.
    /// </summary>
    public void UpdatePlayerMoney(MoneyType type, int num)
    {
        int jsLength = CommonItemlist.Count;
        int moneyid = CommonMethodMgr.GetMoneyIDFromType(type);
        for (int i = 0; i < jsLength; i++)
        {
            if (CommonItemlist[i].ItemID == moneyid)
            {
                CommonItemlist[i].UpdateCommonItemNum(num);
            }
        }
        //金币变化
        if (type == MoneyType.Gold)
        {
            Messenger.Broadcast((uint)MessageID.MSG_COMMON_GOLD_CHANGE);
        }
        //钻石变化
        if (type == MoneyType.Zuan)
        {
            Messenger.Broadcast((uint)MessageID.MSG_COMMON_ZUAN_CHANGE);
        }
        //体力变化
        if (type == MoneyType.Power)
        {
            Messenger.Broadcast((uint)MessageID.MSG_COMMON_POWER_CHANGE);
        }
        SaveData(SaveType.CommonItem);
    }

    /// <summary>
    /// Raises the equipment one power-up level and pays the cost from the EquippowerupTable row
    /// keyed by the next level. Below MaxLevel, the same item is rebuilt at level + 1 with its
    /// refine level kept. At MaxLevel with a NextID, it becomes the NextID item at level + 1 with
    /// refine reset to 0. Example: PowerUpLevel 4 and MaxLevel 10 use cost row 5 and give the same
    /// ItemID at level 5.
    /// </summary>
    public void EquipmentPowerUp(int EquipID, int Profession, Action<int, int> Refresh)
    {
        Equipment CurEquip = this.GetEquipFromID(EquipID);
        if (CurEquip == null)
        {
            return;
        }
        EquippowerupTable equipAd = TableManager.GetTableData((int)TableID.EquippowerupTableID, CurEquip.PowerUpLevel + 1) as EquippowerupTable;
        Equipment NextEquip = null;
        if (CurEquip.PowerUpLevel < CurEquip.MaxLevel)
        {
            NextEquip = ItemFactory.CreatEquipByID(CurEquip.ItemID, CurEquip.PowerUpLevel + 1, CurEquip.RefineLevel, 0);

            this.UpgradeEquips(Profession, CurEquip, NextEquip);
            // Deducts the cost by passing the negated amount, which also broadcasts and saves the
            // common-item list.
            this.UpdatePlayerMoney(equipAd.type, -equipAd.num);
            SDKManager.Takes.Clear();
            SDKManager.Takes.Add(AnalyticsEvent.BUY_EQUIP_STRENG, 1);
            Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_COIN, equipAd.num, Singleton<SDKManager>.Instance.BuyWay, 1);
        }
        else if (CurEquip.NextID > 0)
        {
            EquipTable Nextequiptable = TableManager.GetTableData((int)TableID.EquipTableID, CurEquip.NextID) as EquipTable;
            NextEquip = ItemFactory.CreatEquipByID(CurEquip.NextID, CurEquip.PowerUpLevel + 1, 0, 0);
            this.UpgradeEquips(Profession, CurEquip, NextEquip);
            this.UpdatePlayerMoney(equipAd.type, -equipAd.num);
            SDKManager.Takes.Clear();
            SDKManager.Takes.Add(AnalyticsEvent.BUY_EQUIP_STRENG, 1);
            Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_COIN, equipAd.num, Singleton<SDKManager>.Instance.BuyWay, 1);
        }
        // Runs after UpgradeEquips so attributes come from the new equipment; it also runs when
        // neither branch applied and nothing changed.
        Player.Instance.CalculateCharacterAttr(Profession);
        // Refresh is called only when new equipment was built and receives its ItemID, which
        // differs from EquipID after a NextID switch.
        if (Refresh != null && NextEquip != null)
        {
            Refresh(NextEquip.ItemID, Profession);
        }
        CheckEquipPoint();
    }
    /// <summary>
    /// Same flow as EquipmentPowerUp, but it uses WeaponpowerupTable, keeps the current refine
    /// level in the NextID branch instead of resetting it to 0, and refreshes the weapon hint.
    /// </summary>
    public void WeaponPowerUp(int EquipID, int Profession, Action<int, int> Refresh)
    {
        Equipment CurEquip = this.GetEquipFromID(EquipID);
        if (CurEquip == null)
        {
            return;
        }
        WeaponpowerupTable weaponad = TableManager.GetTableData((int)TableID.WeaponpowerupTableID, CurEquip.PowerUpLevel + 1) as WeaponpowerupTable;
        Equipment NextEquip = null;

        if (CurEquip.PowerUpLevel < CurEquip.MaxLevel)
        {
            NextEquip = ItemFactory.CreatEquipByID(CurEquip.ItemID, CurEquip.PowerUpLevel + 1, CurEquip.RefineLevel, 0);

            this.UpgradeEquips(Profession, CurEquip, NextEquip);
            this.UpdatePlayerMoney(weaponad.type, -weaponad.num);
            SDKManager.Takes.Clear();
            SDKManager.Takes.Add(AnalyticsEvent.BUY_ARM_STRENG, 1);
            Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_COIN, weaponad.num, Singleton<SDKManager>.Instance.BuyWay, 1);

        }
        else if (CurEquip.NextID > 0)
        {
            EquipTable Nextequiptable = TableManager.GetTableData((int)TableID.EquipTableID, CurEquip.NextID) as EquipTable;
            NextEquip = ItemFactory.CreatEquipByID(CurEquip.NextID, CurEquip.PowerUpLevel + 1, CurEquip.RefineLevel, 0);
            this.UpgradeEquips(Profession, CurEquip, NextEquip);
            this.UpdatePlayerMoney(weaponad.type, -weaponad.num);
            SDKManager.Takes.Clear();
            SDKManager.Takes.Add(AnalyticsEvent.BUY_ARM_STRENG, 1);
            Singleton<SDKManager>.Instance.BuyEventDic(AnalyticsEvent.BUY_COIN, weaponad.num, Singleton<SDKManager>.Instance.BuyWay, 1);
        }

        Player.Instance.CalculateCharacterAttr(Profession);
        if (Refresh != null && NextEquip != null)
        {
            Refresh(NextEquip.ItemID, Profession);
        }
        CheckWeaponPoint();

    }
    public void WeaponRefine(int EquipID, int Profession, Action<int, int> Refresh)
    {
        Equipment CurEquip = this.GetEquipFromID(EquipID);
        if (CurEquip == null)
        {
            return;
        }
        // Refine rows are keyed by profession times 100 plus the current refine level, so
        // profession 3 at refine level 2 reads row 302; the cost row is keyed by the next refine
        // level.
        int key1 = Profession * 100 + CurEquip.RefineLevel;

        WeaponrefineTable weaponre = TableManager.GetTableData((int)TableID.WeaponrefineTableID, key1) as WeaponrefineTable;
        WeaponrefinecostTable weaponrecost = TableManager.GetTableData((int)TableID.WeaponrefinecostTableID, CurEquip.RefineLevel + 1) as WeaponrefinecostTable;
        // isMaxLevel 0 allows one more refine level; otherwise nothing is paid or changed, though
        // attributes, Refresh and the hint still run.
        if (weaponre.isMaxLevel == 0)
        {
            Equipment NextEquip = new Equipment(CurEquip.ItemID, CurEquip.PowerUpLevel, CurEquip.RefineLevel + 1, 0);

            // The material is consumed without saving; the UpdatePlayerMoney call below saves the
            // common-item list, which writes the consumed material and the money together.
            ItemDataManager.Instance.AddItemByID(weaponrecost.itemID, -weaponrecost.itemNum, false);
            this.UpgradeEquips(Profession, CurEquip, NextEquip);
            this.UpdatePlayerMoney(weaponrecost.type, -weaponrecost.num);
            SDKManager.Takes.Clear();
            SDKManager.Takes.Add(AnalyticsEvent.BUY_ARM_REFINE, 1);
            string buyEvent = AnalyticsEvent.BUY_COIN;
            // A cost of type 2 is reported under the diamond event and any other type under the
            // coin event.
            if (weaponrecost.type == 2)
            {
                buyEvent = AnalyticsEvent.BUY_DIAM;
            }
            Singleton<SDKManager>.Instance.BuyEventDic(buyEvent, weaponrecost.num, Singleton<SDKManager>.Instance.BuyWay, 1);

        }
        Player.Instance.CalculateCharacterAttr(Profession);
        // Refresh receives the original EquipID, since refining keeps the ItemID.
        if (Refresh != null)
        {
            Refresh(EquipID, Profession);
        }
        CheckWeaponPoint();

    }


    /// <summary>
    /// Writes only ItemID and ItemCount for each entry; on load, every other property is rebuilt by
    /// ItemFactory from the id.
    /// </summary>
    private void SaveItem()
    {
        List<ItemBase> data = new List<ItemBase>();
        int length0 = CommonItemlist.Count;
        for (int i0 = 0; i0 < length0; i0++)
        {
            ItemBase item = new ItemBase();
            item.ItemID = CommonItemlist[i0].ItemID;
            item.ItemCount = CommonItemlist[i0].ItemCount;
            data.Add(item);
        }
        XmlConvert<List<ItemBase>>.SaveData(data, "PlayerCommonItemID");

    }

    /// <summary>
    /// Writes ItemID, PowerUpLevel, RefineLevel and TimeOut for each entry, the same four values
    /// GetData passes back to CreatEquipByID.
    /// </summary>
    private void SaveEquip()
    {
        List<EquipBase> data = new List<EquipBase>();
        int length0 = Equipslist.Count;
        for (int i0 = 0; i0 < length0; i0++)
        {
            EquipBase item = new EquipBase();
            item.ItemID = Equipslist[i0].ItemID;
            item.PowerUpLevel = Equipslist[i0].PowerUpLevel;
            item.RefineLevel = Equipslist[i0].RefineLevel;
            item.TimeOut = Equipslist[i0].TimeOut;
            data.Add(item);
        }
        XmlConvert<List<EquipBase>>.SaveData(data, "PlayerEquipsID");

    }

    public void SaveData(SaveType type)
    {

        switch (type)
        {

            case SaveType.CommonItem:
                {
                    SaveItem();
                    break;
                }

            case SaveType.Equips:
                {
                    SaveEquip();
                    break;
                }

            case SaveType.ALL:
                {
                    SaveItem();
                    SaveEquip();
                    break;
                }
        }
    }

    //监听切换角色
    private void MonitorAgreement()
    {
        // Runs CheckWeaponAndEquips when the character-upgrade-level message arrives; OnDestroy
        // removes this listener.
        Messenger.AddListener<int>((uint)MessageID.MSG_CHARACTER_UPGRADE_LEVEL, CheckWeaponAndEquips, true, 8u);
    }

    private void RemoveMonitorAgreement()
    {
        Messenger.RemoveListener<int>((uint)MessageID.MSG_CHARACTER_UPGRADE_LEVEL, CheckWeaponAndEquips);
    }

    public void OnDestroy()
    {
        RemoveMonitorAgreement();
    }

    /// <summary>
    /// Call once before using the inventory: it registers the listener first, then loads saved
    /// data.
    /// </summary>
    public void Init()
    {
        MonitorAgreement();

        GetData();

    }

    /// <summary>
    /// Appends loaded entries to the current lists rather than replacing them. The starter
    /// inventory is built only when both saved lists are missing; if just one is missing, that list
    /// stays as it was.
    /// </summary>
    public void GetData()
    {
        List<ItemBase> datalist = XmlConvert<List<ItemBase>>.GetData("PlayerCommonItemID");
        List<EquipBase> equiplist = XmlConvert<List<EquipBase>>.GetData("PlayerEquipsID");
        if (datalist != null)
        {
            int length1 = datalist.Count;
            for (int i1 = 0; i1 < length1; i1++)
            {
                CommonItem Newitem = ItemFactory.CreatItemByID(datalist[i1].ItemID, datalist[i1].ItemCount);
                CommonItemlist.Add(Newitem);

            }
        }
        if (equiplist != null)
        {
            int length1 = equiplist.Count;
            for (int i1 = 0; i1 < length1; i1++)
            {
                Equipment newequip = ItemFactory.CreatEquipByID(equiplist[i1].ItemID, equiplist[i1].PowerUpLevel, equiplist[i1].RefineLevel, equiplist[i1].TimeOut);
                Equipslist.Add(newequip);
            }

        }
        if (datalist == null && equiplist == null)
        {
            NewPlayerInit();
        }
    }

    /// <summary>
    /// Checks four ids in a fixed order and returns the first one present, or null. Presence is
    /// enough, so an entry with count 0 is still returned, and the starter inventory holds only the
    /// last id checked.
    /// </summary>
    public CommonItem GetMaxBooldItem()
    {
        CommonItem maxbloodsupply = GetItemFromID(1044610);
        if (maxbloodsupply != null)
        {
            return maxbloodsupply;
        }
        maxbloodsupply = GetItemFromID(1044510);
        if (maxbloodsupply != null)
        {
            return maxbloodsupply;
        }
        maxbloodsupply = GetItemFromID(1044410);
        if (maxbloodsupply != null)
        {
            return maxbloodsupply;
        }
        maxbloodsupply = GetItemFromID(1044310);
        if (maxbloodsupply != null)
        {
            return maxbloodsupply;
        }


        return null;
    }



    #region 检查装备武器提示
    //切换角色检查装备和武器提示
    public void CheckWeaponAndEquips(int jobid)
    {
        CheckWeaponPoint();
        CheckEquipPoint();
    }

    //检查武器提示信息
    private void CheckWeaponPoint()
    {
        bool Wp = CheckAllCharacterWeapon();
        Messenger.Broadcast<WindowType, bool>((uint)MessageID.MSG_UPDATE_SYSTEM_STATE, WindowType.WeaponWindow, Wp);
    }

    //检查装备提示信息
    private void CheckEquipPoint()
    {
        bool ep = ItemDataManager.Instance.CheckAllCharacterEquips();
        Messenger.Broadcast<WindowType, bool>((uint)MessageID.MSG_UPDATE_SYSTEM_STATE, WindowType.EquipsWindow, ep);
    }

    //if any weapon upgradable then  return true else false;
    public bool CheckAllCharacterWeapon()
    {
        List<Hero> heros = Player.Instance.GetHeroList();
        int length = heros.Count;
        for (int i = 0; i < length; i++)
        {
            if(CheckCharacterEquip(heros[i].JobID,EquipmentPart.Weapon))
            {
                return true;
            }
        }
        return false;

    }
    //if any character's equips are upgradable then  return true else false;
    public bool CheckAllCharacterEquips()
    {
        List<Hero> heros = Player.Instance.GetHeroList();
        int length = heros.Count;
        for (int i = 0; i < length; i++)
        {
            if (CheckCharacterEquips(heros[i].JobID))
            { return true; }
        }
        return false;
    }
    //when special character is active and any of its equipments could upgrade then return true
    public bool CheckCharacterEquips(int profession)
    {
        Hero specificgero = Player.Instance.GetSpecificHero(profession);
        if(specificgero == null||specificgero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 0)
        {
            return false;
        }
        if (CheckCharacterEquip(profession, EquipmentPart.Shoe) || CheckCharacterEquip(profession, EquipmentPart.Belt) || CheckCharacterEquip(profession, EquipmentPart.Cloth) || CheckCharacterEquip(profession, EquipmentPart.Head))
        {
            return true;
        }
        return false;
    }


    //return true if special character's special part equipment is upgradable
    public bool CheckCharacterEquip(int profession, EquipmentPart part)
    {
        Hero specificgero = Player.Instance.GetSpecificHero(profession);
        if (specificgero==null||specificgero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 0)
        {
            return false;
        }
        if (part == EquipmentPart.Weapon)
        {
            if (!CheckWeaponPowerUp(profession) && !CheckWeaponRefine(profession))
            {
                return false;
            }
        }
        else
        {
            Equipment specificEquip = ItemDataManager.Instance.GetCharacterEquip(profession, part);
            if (specificEquip.PowerUpLevel == specificEquip.MaxLevel && specificEquip.NextID == 0)
            {
                return false;
            }
            if (specificgero.CharacterAttribute.GetValue(3)<=specificEquip.PowerUpLevel)
            {
                return false;
            }
        }
        
        return true;
    }


    /// <summary>
    /// Applies the same rules as the non-weapon branch of CheckCharacterEquip to the weapon part;
    /// money is not considered.
    /// </summary>
    public bool CheckWeaponPowerUp(int profession)
    {
        Hero specificgero = Player.Instance.GetSpecificHero(profession);
        if (specificgero ==null||specificgero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 0)
        {
            return false;
        }
        Equipment specificEquip = ItemDataManager.Instance.GetCharacterEquip(profession, EquipmentPart.Weapon);
        if (specificEquip.PowerUpLevel == specificEquip.MaxLevel && specificEquip.NextID == 0)
        {
            return false;
        }
        if (specificgero.CharacterAttribute.GetValue(3) <= specificEquip.PowerUpLevel)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only when refining is not at max level and the player holds enough of the material
    /// listed for the next refine level; a material that was never owned counts as not enough.
    /// </summary>
    public bool CheckWeaponRefine(int profession)
    {
        Hero specificgero = Player.Instance.GetSpecificHero(profession);
        if (specificgero == null||specificgero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 0)
        {
            return false;
        }
        Equipment specificEquip = ItemDataManager.Instance.GetCharacterEquip(profession, EquipmentPart.Weapon);
        // Uses the same key as WeaponRefine, profession times 100 plus refine level, so the hint
        // and the refine step read the same row.
        int key = profession * 100 + specificEquip.RefineLevel;
        WeaponrefineTable weaponre = TableManager.GetTableData((int)TableID.WeaponrefineTableID, key) as WeaponrefineTable;
        if (weaponre.isMaxLevel == 1)
        {
            return false;
        }

        WeaponrefinecostTable weaponrefinecost = TableManager.GetTableData((int)TableID.WeaponrefinecostTableID, specificEquip.RefineLevel + 1) as WeaponrefinecostTable;
        CommonItem item = ItemDataManager.Instance.GetItemFromID(weaponrefinecost.itemID);
        if (item == null || item.ItemCount < weaponrefinecost.itemNum)
        {
            return false;
        }
        return true;
    }
    #endregion

}
