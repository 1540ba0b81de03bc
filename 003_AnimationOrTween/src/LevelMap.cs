/*
 * Holds one section's map of level buttons, split into a normal panel and a hard panel, along with
 * the section's table row and its server data. LevelWindow drives it. It first sets the section id
 * and table, then registers each level through setNormalItem or setHardItem, which find child
 * objects by level index and key them by that index. After that it supplies the section data and
 * star counts. The star total comes only from the normal-level list, and openState records which
 * panel was last shown so the window can resync when it switches sections.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class LevelMap : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hard
    }
    int sectionID;
    public UITexture BgTexture;
    public GameObject NormalPanel;
    public GameObject HardPanel;

    /// <summary>
    /// Keyed by LevelTable.index. setNormalStarNum, setNormalItemActive and GetLevelItem index this
    /// directly, so an index with no registered item throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, LevelNormalItem> normalItems = new Dictionary<int, LevelNormalItem>();
    Dictionary<int, LevelHardItem> hardItems = new Dictionary<int, LevelHardItem>();
    SectionTable sectionTable;
    Cmd.SectionDat sectionDat;
    State openState;

    public void setSectionId(int id)
    {
        sectionID = id;
    }

    public void setTable(SectionTable st)
    {
        sectionTable = st;
    }

    public void setNormalItem(LevelTable lt)
    {
        // Children must be named Level_<index> under a Normal object; a level with no such child
        // is skipped and never registered.
        Transform item = transform.Find("Normal/Level_" + lt.index.ToString());
        if(item != null)
        {
            LevelNormalItem ni = item.GetComponent<LevelNormalItem>();
            ni.setTable(lt);
            ni.InitWindow();
            // Add throws on a duplicate index, so each level may be registered only once per map.
            normalItems.Add(lt.index, ni);            
        }
    }

    public void setHardItem(LevelTable lt)
    {
        Transform item = transform.Find("Hard/HardLevel_" + lt.index.ToString());
        if(item != null)
        {
            LevelHardItem hi = item.GetComponent<LevelHardItem>();
            hi.setTable(lt);
            hi.InitWindow();
            hardItems.Add(lt.index, hi);            
        }

        // Runs on every call, even when no child was found, so the hard panel is hidden once any
        // hard level has been offered to this map.
        HardPanel.SetActive(false);
    }

    public void setSectionDat(Cmd.SectionDat dat)
    {
        sectionDat = dat;
    }

    public void setNormalStarNum(int index, int num)
    {
        // index is the 1-based level number; initWindow passes i + 1 for position i of the
        // server's star list.
        normalItems[index].setStarNum(num);
    }

    public void setHardStarNum(int index, int num)
    {
        hardItems[index].setStarNum(num);
    }

    public string getSectionName()
    {
        return sectionTable.name;
    }

    /// <summary>
    /// Sums only normal-level stars; hard levels never count. Returns 0 before setSectionDat is
    /// called. Example: norLevels {3, 3, 2} gives 8.
    /// </summary>
    public int getAllStar()
    {
        if(sectionDat == null)
        {
            return 0;
        }

        int n = 0;
        for (int i = 0; i < sectionDat.norLevels.Count; i++)
        {
            n += sectionDat.norLevels[i];
        }

        return n;
    }

    /// <summary>
    /// Counts award tiers reached at 12, 24 and exactly 36 stars, and reports true when more tiers
    /// are reached than awards already recorded in getAwards. Example: 25 stars gives c = 2, so
    /// with one award claimed, 2 &gt; 1 returns true.
    /// </summary>
    public bool IsAwardCanGet()
    {
        int num = getAllStar();
        int c = 0;
        if(num >= 12) c++;
        if(num >= 24) c++;
        if(num == 36) c++;
        if(c > sectionDat.getAwards.Count)
        {
            return true;
        }
        else
            return false;
    }

    public State getOpenState()
    {
        return openState;
    }

    public SectionTable getTable()
    {
        return sectionTable;
    }

    public Cmd.SectionDat getData()
    {
        return sectionDat;
    }

    public void setNormalItemActive(int index)
    {
        normalItems[index].showImg();
    }

    public void showHardPanel()
    {
        openState = State.Hard;
        NormalPanel.SetActive(false);
        HardPanel.SetActive(true);
    }

    public void showNormaiPanel()
    {
        openState = State.Normal;
        NormalPanel.SetActive(true);
        HardPanel.SetActive(false);
    }

    /// <summary>
    /// maxS and maxL are the furthest section and level reached. In an earlier section every hard
    /// level is lit. In the furthest section, one hard level unlocks per four normal levels: maxL 9
    /// gives c = 2, which lights hard levels 1 and 2. Sections beyond maxS are left untouched.
    /// </summary>
    public void setHardItemOpen(int maxS, int maxL)
    {
        if(sectionID < maxS)
        {
            foreach(int k in hardItems.Keys)
            {
                // Levels that already have stars are skipped, so showImg is applied only to
                // unlocked levels that have no stars yet.
                if (hardItems[k].getStarNum() > 0) continue;
                hardItems[k].showImg();
            }
        }
        else if(sectionID == maxS)
        {
            int c = 0;
            if(maxL >= 4) c++;
            if(maxL >= 8) c++;
            if(maxL >= 12) c++;
            if(c > 0)
            {
                for (int i = 1; i <= c; i++)
                {
                    // Assumes hard levels 1 to c are registered; a missing key throws.
                    if (hardItems[i].getStarNum() > 0) continue;
                    hardItems[i].showImg();
                }
            }
        }
    }

    public LevelNormalItem GetLevelItem(int id)
    {
        return normalItems[id];
    }

}
