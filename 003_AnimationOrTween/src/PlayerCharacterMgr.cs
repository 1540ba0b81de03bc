/*
 * Keeps one record per profession behind a singleton that is created on first access, and stores
 * the whole list through XmlConvert under one key. GetData replaces the in-memory list with the
 * stored one. NewPlayerInit builds and saves five default records.
 */
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Plain record saved field by field; NewPlayerInit fills its id fields with the starter equipment
/// ids that ItemDataManager adds.
/// </summary>
public class PlayerCharacters
{
    public int Active;
    public int Profession;
    public int Level;
    public int WeaponID;
    public int WeaponRefineLevel;
    public int HeadEquipID;
    public int ClothEquipID;
    public int BeltEquipID;
    public int ShoeEquipID;
}

public class PlayerCharacterMgr
{
    private static PlayerCharacterMgr _PlayerCharacterMgr;
    private List<PlayerCharacters> characters = new List<PlayerCharacters>();


    public static PlayerCharacterMgr Instance
    {
        get
        {
            if (_PlayerCharacterMgr == null)
            {
                _PlayerCharacterMgr = new PlayerCharacterMgr();
            }
            return _PlayerCharacterMgr;
        }
    }

    /// <summary>
    /// Replaces the record with the same Profession and saves; a profession not in the list is not
    /// added and nothing is saved.
    /// </summary>
    public void UpgradeCharacter(PlayerCharacters chara)
    {
        int length = characters.Count;
        for (int i = 0; i < length; i++)
        {
            if (characters[i].Profession == chara.Profession)
            {
                characters[i] = chara;
                SaveData();
                return;
            }
        }

    }
    public PlayerCharacters GetCharacterFromProfession(int profession)
    {
        int length = characters.Count;
        for (int i = 0; i < length; i++)
        {
            if (characters[i].Profession == profession)
            { return characters[i]; }
        }

        return null;
    }

    /// <summary>
    /// Returns the live list, so a caller's changes affect this manager and the next SaveData.
    /// </summary>
    public List<PlayerCharacters> GetAllCharacters()
    {
        return characters;
    }

    //初始化玩家角色信息
    public void NewPlayerInit()
    {
        characters = new List<PlayerCharacters>();

        for (int i = 1; i < 6; i++)
        {
            PlayerCharacters npc = new PlayerCharacters();
            // Only profession 5 starts active. Ids step by 1000 per profession, so i = 2 gives
            // weapon 2062110 and head 2012110.
            npc.Active = i==5?1:0;
            npc.Profession = i;
            npc.Level = 1;
            npc.WeaponID = 2061110 + (i - 1) * 1000;
            npc.WeaponRefineLevel = 1;
            npc.HeadEquipID = 2011110 + (i - 1) * 1000;
            npc.ClothEquipID = 2021110 + (i - 1) * 1000;
            npc.BeltEquipID = 2031110 + (i - 1) * 1000;
            npc.ShoeEquipID = 2041110 + (i - 1) * 1000;
            characters.Add(npc);
        }

        SaveData();
    }

    /// <summary>
    /// Reloads from storage, replacing the in-memory list, and reports whether anything was stored;
    /// after false, the list is null until NewPlayerInit assigns a new one.
    /// </summary>
    public bool CheckCharactersExist()
    {
        GetData();
        if (characters == null)
        {
            return false;
        }
        return true;
    }

    public void SaveData()
    {

      XmlConvert<List<PlayerCharacters>>.SaveData(characters, "PlayerTest");

    }

    public void GetData()
    {
        List<PlayerCharacters> pcs = XmlConvert<List<PlayerCharacters>>.GetData("PlayerTest");
        characters = pcs;
    }
}
