/*
 * A singleton that regenerates stamina (the Power currency) one point per STRENGTH_UPDATE interval
 * up to MaxStamina, timed from the player's LastStaminaReTime. It also routes the stamina window.
 * InitStrength credits the refills earned while away, then arms a timer for the rest of the
 * current interval. UpdateStrength adds one point per tick and re-arms while below max, and
 * isUpdateTime keeps at most one timer pending. OpenWindow chooses the use panel, buy panel,
 * upgrade panel or a tip. Window calls do nothing until SetWindow has supplied a window.
 */
using System;

public class StrengthManager : Singleton<StrengthManager>
{
    private StrengthWindow m_window;

    /// <summary>
    /// This is the interval between one-point refills. It is compared with differences of
    /// ConvertTimeToSeconds values and also passed to TimerManager.StartTimer.
    /// </summary>
    public static int STRENGTH_UPDATE = 480;

    public static int BANG_BANG_ID = 1041210;

    /// <summary>
    /// This is true while a refill timer is pending. Both StartUpdateStrength overloads do nothing
    /// while it is set, and UpdateStrength clears it.
    /// </summary>
    private bool isUpdateTime;

    /// <summary>
    /// This holds the scheduled due time of the pending tick. UpdateStrength stores it as
    /// LastStaminaReTime, so the saved time follows the schedule and not the moment the tick fires.
    /// </summary>
    private int updateTime;

    public void SetWindow(StrengthWindow mw)
    {
        this.m_window = mw;
    }

    public void Init()
    {
    }

    public void InitStrength()
    {
        int lastStaminaReTime = Player.Instance.LastStaminaReTime;
        int maxStamina = Player.Instance.MaxStamina;
        int playerMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);
        // With full stamina there is nothing to credit and no timer is started.
        if (playerMoneyNum >= maxStamina)
        {
            return;
        }
        int now = CommonMethodMgr.ConvertTimeToSeconds();
        // A clock at or before the last refill time gives no credit and starts no timer.
        if (now <= lastStaminaReTime)
        {
            return;
        }
        // For example, 1000 elapsed with an interval of 480 gives 2 refills and 40 left over.
        int elapsed = now - lastStaminaReTime;
        int refills = elapsed / StrengthManager.STRENGTH_UPDATE;
        int leftover = elapsed % StrengthManager.STRENGTH_UPDATE;
        if (refills > 0)
        {
            int gain = playerMoneyNum + refills;
            // UpdatePlayerMoney takes an amount to add, so it is capped at the room left: at 8 of
            // 10 with 5 refills, 13 exceeds 10 and the gain is 2.
            if (gain > maxStamina)
            {
                gain = maxStamina - playerMoneyNum;
            }
            else
            {
                gain = refills;
            }
            ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, gain);
            // The refill time is set to now rather than now minus the leftover. The leftover is
            // carried into the timer below instead.
            Player.Instance.UpdateLastReTime(now);
        }
        if (ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power) < maxStamina)
        {
            // With 40 left over, the next point comes after 480 - 40 = 440, so the part of an
            // interval already waited still counts.
            Singleton<StrengthManager>.Instance.StartUpdateStrength(leftover);
        }
    }

    public void StartUpdateStrength()
    {
        if (!this.isUpdateTime)
        {
            int lastStaminaReTime = Player.Instance.LastStaminaReTime;
            int now = CommonMethodMgr.ConvertTimeToSeconds();
            if (now <= lastStaminaReTime)
            {
                return;
            }
            int playerMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);
            int maxStamina = Player.Instance.MaxStamina;
            if (playerMoneyNum >= maxStamina)
            {
                return;
            }
            this.isUpdateTime = true;
            // The fresh timer waits a full interval from now.
            this.updateTime = now + StrengthManager.STRENGTH_UPDATE;
            TimerManager.StartTimer(new TimerCallBack(this.UpdateStrength), StrengthManager.STRENGTH_UPDATE);
        }
    }

    public void StartUpdateStrength(int ed)
    {
        if (!this.isUpdateTime)
        {
            this.isUpdateTime = true;
            int now = CommonMethodMgr.ConvertTimeToSeconds();
            // ed is the time already waited toward the next point; 0 gives a full interval.
            // InitStrength always passes a remainder below STRENGTH_UPDATE.
            this.updateTime = now + StrengthManager.STRENGTH_UPDATE - ed;
            TimerManager.StartTimer(new TimerCallBack(this.UpdateStrength), StrengthManager.STRENGTH_UPDATE - ed);
        }
    }

    private void UpdateStrength()
    {
        // The flag is cleared first so the StartUpdateStrength(0) call below can arm the next
        // timer.
        this.isUpdateTime = false;
        int playerMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);
        int maxStamina = Player.Instance.MaxStamina;
        int stamina = playerMoneyNum + 1;
        // If stamina is already full, the tick adds nothing and arms no new timer.
        if (stamina > maxStamina)
        {
            return;
        }
        Player.Instance.UpdateLastReTime(this.updateTime);
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, 1);
        // Re-arming stops once this point brings stamina to max.
        if (stamina < maxStamina)
        {
            this.StartUpdateStrength(0);
        }
    }

    public void OpenWindow()
    {
        // Holding at least one item of BANG_BANG_ID sends the player to the use panel before any
        // buying is considered.
        CommonItem itemFromID = ItemDataManager.Instance.GetItemFromID(StrengthManager.BANG_BANG_ID);
        if (itemFromID != null && itemFromID.ItemCount > 0)
        {
            this.OpenUsePanel();
        }
        else
        {
            int vipLevel = Player.Instance.VipLevel;
            VipTable vipTable = (VipTable)TableManager.GetTableData((int)TableID.VipTableID, (long)vipLevel);
            DateTime now = DateTime.Now;
            DateTime dateTime = Convert.ToDateTime(Player.Instance.CurBuyStaminaTime);
            // On a new calendar day, today's purchase count is reset to 0 and today's date is
            // stored in the same yyyy-MM-dd form that is parsed above.
            if (now.Date != dateTime.Date)
            {
                Player.Instance.UpdateCurDayCount(0);
                Player.Instance.UpdateBuyStaminaTime(now.ToString("yyyy-MM-dd"));
            }
            int curDayBuyCount = Player.Instance.CurDayBuyCount;
            int powerBuyTimes = vipTable.powerBuyTimes;
            // If purchases are left, the buy panel opens. If they are used up at max VIP, the
            // window closes with a tip. If they are used up at a lower VIP level, the upgrade
            // panel opens.
            if (curDayBuyCount < powerBuyTimes)
            {
                this.OpenBuyPanel();
            }
            else if (this.IsMaxVip(vipLevel))
            {
                Singleton<StrengthManager>.Instance.CloseWindow();
                this.OpenTip(Localization.Get("Strength_Tip_Max_Buy"));
            }
            else
            {
                this.OpenUpdatePanel();
            }
        }
    }

    public void OpenUsePanel()
    {
        if (this.m_window != null)
        {
            this.m_window.OpenUsePanel();
        }
    }

    public void OpenBuyPanel()
    {
        if (this.m_window != null)
        {
            this.m_window.OpenBuyPanel();
        }
    }

    public void OpenUpdatePanel()
    {
        if (this.m_window != null)
        {
            this.m_window.OpenUpdatePanel();
        }
    }

    public void OpenTip(string tip)
    {
        CommonMethodMgr.CreateItemTipsWindow(tip);
    }

    public void CloseWindow()
    {
        if (this.m_window != null)
        {
            AudioManager.PlaySound(AudioEnum.CloseWindow, this.m_window.transform.parent, 1f);
            this.m_window.Close();
        }
    }

    public bool IsMaxVip(int vip)
    {
        // Any VIP level above 2 counts as the maximum.
        return vip > 2;
    }

    public string GetMoneyString(int type)
    {
        // Currency types 1 to 3 map to sprite names; any other type gets an empty name.
        switch (type)
        {
            case 1:
                return "commmon_img_gold";
            case 2:
                return "commmon_img_zuan";
            case 3:
                return "common_img_01_rmb";
            default:
                return string.Empty;
        }
    }
}
