/*
 * Keeps level progress in one saved record that Init loads, or creates at chapter 1, stage 1 with
 * one empty chapter entry, so Init must run before any getter or save reads it. StartBattle pays a
 * stage's costs, records it as the stage being fought and leaves for battle; SaveNextLevel stores
 * the result, moves the furthest point on and writes the record back. Calls that drive the level
 * window do nothing while no window has been set through SetWindow.
 */
using System.Collections.Generic;

/// <summary>
/// Level progress (furthest chapter and stage, stars per stage, claimed chests) saved under
/// "AllLevelData", the stage being fought, and the link to the open LevelWindow.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    private Cmd.AllLevelDat m_data;
    private LevelTable m_curFightLevel;
    private LevelWindow m_window;
    //打开关卡界面时是否自动弹出开始弹窗，是否延时弹出
    private bool m_isAutoOpen = true;
    private bool m_isDelayOpen = false;

    public void Init()
    {
        m_data = XmlConvert<Cmd.AllLevelDat>.GetData(PlayerPrefID.AllLevelData);
        if (m_data == null)
        {
            m_data = new Cmd.AllLevelDat();
            m_data.curSection = 1;
            m_data.curLevel = 1;
            m_data.sections.Add(new Cmd.SectionDat { sectionId = 1 });
        }
    }

    private void Save()
    {
        XmlConvert<Cmd.AllLevelDat>.SaveData(m_data, PlayerPrefID.AllLevelData);
    }

    public LevelTable GetLevelById(int id)
    {
        return TableManager.GetTableData((int)TableID.LevelTableID, id) as LevelTable;
    }

    public LevelTable GetCurFightLevel()
    {
        return m_curFightLevel;
    }

    public void SetCurFightLevel(int levelId)
    {
        m_curFightLevel = GetLevelById(levelId);
    }

    public int GetMaxSectin()
    {
        return m_data.curSection;
    }

    public int GetMaxLevel()
    {
        return m_data.curLevel;
    }

    public int GetMaxTableSection()
    {
        return GetSectionTable().Count;
    }

    public bool MaxLevelIsFirst()
    {
        return m_data.curSection == 1 && m_data.curLevel == 1;
    }

    public List<Cmd.SectionDat> GetSectionData()
    {
        return m_data.sections;
    }

    public Dictionary<int, TableBaseData> GetSectionTable()
    {
        return TableManager.GetTable((int)TableID.SectionTableID).TableDatas;
    }

    public Dictionary<int, TableBaseData> GetLevelTable()
    {
        return TableManager.GetTable((int)TableID.LevelTableID).TableDatas;
    }

    /// <summary>
    /// Pays the stamina and, for elite stages, the entry tickets; the callers have only checked
    /// that the player holds them.
    /// </summary>
    public void StartBattle(LevelTable lt)
    {
        if (lt.useEnergy > 0)
        {
            // Read before paying: if stamina was at or above the maximum, recovery was idle, so
            // its clock restarts from now; otherwise the running timer carries on.
            bool wasFull = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power) >= Player.Instance.MaxStamina;
            ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, -lt.useEnergy);
            if (wasFull)
            {
                //满体力时恢复计时从现在开始
                Player.Instance.UpdateLastReTime(CommonMethodMgr.ConvertTimeToSeconds());
                Singleton<StrengthManager>.Instance.StartUpdateStrength(0);
            }
            else
            {
                Singleton<StrengthManager>.Instance.StartUpdateStrength();
            }
        }
        // Type 2 stages take their entry item; the negative count removes it.
        if (lt.type == 2)
        {
            ItemDataManager.Instance.AddItemByID(lt.useItem, -lt.useItemNum);
        }
        if (m_window != null)
        {
            m_window.HideStartPop();
        }
        SetCurFightLevel(lt.id);
        SceneMapManager.GotoBattle(lt, 0);
    }

    /// <summary>
    /// Keeps the best star count of the stage. Clearing the furthest normal stage opens the next
    /// one, or the first stage of the next chapter.
    /// </summary>
    public void SaveNextLevel(LevelTable lt, int stars)
    {
        Cmd.SectionDat sd = m_data.sections.Find(s => s.sectionId == lt.section);
        if (sd == null)
        {
            sd = new Cmd.SectionDat { sectionId = lt.section };
            m_data.sections.Add(sd);
        }
        List<int> levels = lt.type == 2 ? sd.hardLevels : sd.norLevels;
        // Star lists are 1-based by stage index and grow with zeros: index 3 on a list of one
        // entry pads it to three entries and writes slot 2.
        while (levels.Count < lt.index)
        {
            levels.Add(0);
        }
        // Only a better result is kept, so replaying with fewer stars leaves the saved count.
        if (stars > levels[lt.index - 1])
        {
            levels[lt.index - 1] = stars;
        }

        // Only a normal stage that is the current furthest point advances progress; replays and
        // elite stages only update stars.
        if (lt.type == 1 && lt.section == m_data.curSection && lt.index == m_data.curLevel)
        {
            // A normal stage at the next id means the chapter goes on; otherwise the first stage
            // of the next chapter is looked up, for chapter 2 the id 5010301, and when it is
            // missing progress stays put.
            LevelTable next = GetLevelById(lt.id + 1);
            if (next != null && next.type == 1)
            {
                m_data.curLevel++;
            }
            else if (GetLevelById(5010000 + 100 * (lt.section + 1) + 1) != null)
            {
                m_data.curSection++;
                m_data.curLevel = 1;
                // The new chapter gets its empty record here so GetSectionData lists it at once.
                m_data.sections.Add(new Cmd.SectionDat { sectionId = m_data.curSection });
            }
        }
        Save();

        if (m_window != null)
        {
            m_window.SetStar(lt.section, lt.index, lt.type, levels[lt.index - 1]);
            m_window.SetHardState(lt.section);
        }
    }

    public void SaveGetAward(Cmd.SectionDat sd, int box)
    {
        // A box already claimed is not added twice, but the record is saved on every call.
        if (!sd.getAwards.Contains(box))
        {
            sd.getAwards.Add(box);
        }
        Save();
    }

    public void SetWindow(LevelWindow window)
    {
        m_window = window;
    }

    public void InWindow()
    {
        ChangeHeadNum();
    }

    public void ShowMainAwardBtn(bool isShow)
    {
        if (m_window != null)
        {
            m_window.ShowMainAwardBtn(isShow);
        }
    }

    public void ShowAwardEffect(bool isShow)
    {
        if (m_window != null)
        {
            m_window.ShowAwardEffect(isShow);
        }
    }

    public void CloseAwardPanel()
    {
        if (m_window != null)
        {
            m_window.CloseAwardPanel();
        }
    }

    //精英关门票数量
    public void ChangeHeadNum()
    {
        if (m_window != null)
        {
            // No ticket item held shows as 0.
            CommonItem ticket = ItemDataManager.Instance.GetItemFromID((int)PropType.Prop_EliteTickets);
            m_window.SetHeadNumLabel(ticket == null ? 0 : ticket.ItemCount);
        }
    }

    public void CheckAwardNotify()
    {
        if (m_window != null)
        {
            // Maps is indexed by the window's selected chapter, so the effect follows whichever
            // chapter is on show.
            ShowAwardEffect(m_window.Maps[m_window.SelectSection].IsAwardCanGet());
        }
    }

    public bool IsAutoOpen()
    {
        return m_isAutoOpen;
    }

    public void SetStartPop(bool isAuto)
    {
        m_isAutoOpen = isAuto;
    }

    public bool IsDelayOpen()
    {
        return m_isDelayOpen;
    }

    public void SetDelayPop(bool isDelay)
    {
        m_isDelayOpen = isDelay;
    }

    public void CloseGoToBattle()
    {
        // Closes only when the go-to-battle window is on top; any other current window is left
        // open.
        if (WindowManager.GetCurrentWindow() == (int)WindowType.GotoBattleWindow)
        {
            WindowManager.CloseCurrentWindow();
        }
    }
}
