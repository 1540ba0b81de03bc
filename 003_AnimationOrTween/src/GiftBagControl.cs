/*
 * Tracks which gift bags the player has bought or dismissed, storing both in PlayerPrefs under
 * keys built from the gift type's integer value, and picks which gift window to open next. A
 * singleton, created on first use, loads a fixed rotation of four types and the saved rotation
 * position. OpenNextBagWin walks that rotation, skipping bought bags and bags dismissed
 * MAX_REJECT_TIME times, and opens the first one left. OpenFailBagWin alternates between the
 * Battle bag and the Super bag on successive calls. BoughtGiftBag records a purchase and
 * broadcasts message 300 with the type.
 */
using UnityEngine;
using Cmd;
using System;
using System.Collections.Generic;

public class GiftBagControl
{
    /// <summary>
    /// Backing field for Instance; it stays null until Instance is first read.
    /// </summary>
    static GiftBagControl m_self;

    private const int MAX_REJECT_TIME = 1;

    /// <summary>
    /// Index into mGiftBagSeq of the next bag to offer. Init restores it from "CurGiftSeq", and it
    /// is saved only when the rotation actually opens a window.
    /// </summary>
    private int mCurSeq = 0;
    /// <summary>
    /// Localization keys indexed by (int)GiftType; GiftBagWin formats the entry with the bag's
    /// price.
    /// </summary>
    public string[] Tips = new string[6] 
    {
        "feiqi",
        "GiftBagTip_wulingwei",
        "GiftBagTip_zhizun",
        "GiftBagTip_huodong",
        "GiftBagTip_chaoji",
        "GiftBagTip_chuangguan"
    };

    List<GiftType> mGiftBagSeq = new List<GiftType>();
    /// <summary>
    /// Returns the first unbought type in rotation order, ignoring mCurSeq, and returns Battle when
    /// all four are bought.
    /// </summary>
    public GiftType GetNextAvailableGiftType
    {
        get
        {
            for (int i = 0; i < mGiftBagSeq.Count; i++)
            {
                if (!IsGiftBagBought(mGiftBagSeq[i]))
                {
                    return mGiftBagSeq[i];
                }
            }

            return GiftType.Battle;
        }
    }

    bool mShouldPopWinGift = false;
    public static GiftBagControl Instance
    {
        get 
        {
            // Init runs only here, at creation, so the rotation is filled once; calling the public
            // Init again would append the four types a second time.
            if (m_self == null)
            {
                m_self = new GiftBagControl();
                m_self.Init();
            }
            return m_self;
        }
    }

    public void Init()
    {
        mGiftBagSeq.Add(GiftType.Super);
        mGiftBagSeq.Add(GiftType.Activity);
        mGiftBagSeq.Add(GiftType.FiveGuard);
        mGiftBagSeq.Add(GiftType.Supreme);

        // The saved index may be past the end of the list; openNextBagWin wraps it back to 0
        // before use.
        mCurSeq = PlayerPrefs.GetInt("CurGiftSeq", 0);
    }

    /// <summary>
    /// 礼包是否购买过
    /// </summary>
    public bool IsGiftBagBought(GiftType type)
    {
        // A stored 1 means bought; a missing key reads as 0, meaning not bought.
        return PlayerPrefs.GetInt("GiftBagSold_" + (int)type, 0) == 1;
    }

    /// <summary>
    /// 以购买某一礼包
    /// </summary>
    /// <param name="type"></param>
    public void BoughtGiftBag(GiftType type)
    {
        PlayerPrefs.SetInt("GiftBagSold_" + (int)type, 1);

        // The flag is saved before the broadcast, so listeners that query IsGiftBagBought already
        // see the bag as bought.
        Messenger.Broadcast<int>(300u, (int)type);
    }

    public void ReJectGiftBag(GiftType type)
    {
        // Counts dismissals for each type; openNextBagWin compares this count with
        // MAX_REJECT_TIME.
        int num = PlayerPrefs.GetInt("GiftBagReJect_" + (int)type, 0);
        PlayerPrefs.SetInt("GiftBagReJect_" + (int)type, ++num);
    }

    public bool IsShouldShowWinGiftBag
    {
        get { return mShouldPopWinGift; }
        set { mShouldPopWinGift = value; }
    }

    public bool OpenGiftBagWin(GiftType type, bool isAuto = false)
    {
        // Battle opens even after it is bought, while other types open only if unbought. The
        // return value reports "not bought" rather than "window opened": a bought Battle bag opens
        // but returns false.
        bool isBought = PlayerPrefs.GetInt("GiftBagSold_" + (int)type, 0) == 1;
        if (!isBought || type == GiftType.Battle)
        {
            WindowManager.OpenWindow(3007, new object[] { type, isAuto });
        }

        return !isBought;
    }

    private int mCurFailSeq = 0;
    public void OpenFailBagWin()
    {
        // With a fresh counter, successive calls open Battle, Super, Battle, Super and so on, and
        // Super becomes Battle once it is bought.
        if (mCurFailSeq % 2 == 1 && !IsGiftBagBought(GiftType.Super))
        {
            OpenGiftBagWin(GiftType.Super);
        }
        else
        {
            OpenGiftBagWin(GiftType.Battle);
        }

        mCurFailSeq++;
    }

    public void OpenNextBagWin()
    {
        bool allBought = true;
        // This check guarantees openNextBagWin finds an unbought entry, so its recursion ends
        // within two passes, because a skipped dismissed entry has its count reset.
        for (int i = 0; i < mGiftBagSeq.Count; i++)
        {
            if (!IsGiftBagBought(mGiftBagSeq[i]))
            {
                allBought = false;
            }
        }

        if (allBought)
        {
            OpenGiftBagWin(GiftType.Battle);
        }
        else
        {
            openNextBagWin();
        }
    }

    private void openNextBagWin()
    {
        // Wraps the index so the rotation cycles.
        if (mCurSeq >= mGiftBagSeq.Count)
        {
            mCurSeq = 0;
        }

        GiftType type = mGiftBagSeq[mCurSeq];
        int num = PlayerPrefs.GetInt("GiftBagReJect_" + (int)type, 0);
        if (IsGiftBagBought(type))
        {
            mCurSeq++;
            openNextBagWin();
        }
        else if (num >= MAX_REJECT_TIME)
        {
            // With MAX_REJECT_TIME 1, a bag dismissed once is skipped a single time and its count
            // is reset to 0, so it is offered again on the next cycle.
            PlayerPrefs.SetInt("GiftBagReJect_" + (int)type, 0);
            mCurSeq++;
            openNextBagWin();
        }
        else
        {
            OpenGiftBagWin(type, true);
            // Saves the position of the bag just shown, not the next one, so the next call offers
            // it again unless it was bought or dismissed meanwhile.
            PlayerPrefs.SetInt("CurGiftSeq", mCurSeq);
        }
    }
}
