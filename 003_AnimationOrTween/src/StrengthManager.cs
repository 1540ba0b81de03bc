using System;

public class StrengthManager : Singleton<StrengthManager>
{
    private StrengthWindow m_window;

    public static int STRENGTH_UPDATE = 480;

    public static int BANG_BANG_ID = 1041210;

    private bool isUpdateTime;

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
        if (playerMoneyNum >= maxStamina)
        {
            return;
        }
        int num = CommonMethodMgr.ConvertTimeToSeconds();
        if (num <= lastStaminaReTime)
        {
            return;
        }
        int num2 = num - lastStaminaReTime;
        int num3 = num2 / StrengthManager.STRENGTH_UPDATE;
        int num4 = num2 % StrengthManager.STRENGTH_UPDATE;
        if (num3 > 0)
        {
            int num5 = playerMoneyNum + num3;
            if (num5 > maxStamina)
            {
                num5 = maxStamina - playerMoneyNum;
            }
            else
            {
                num5 = num3;
            }
            ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, num5);
            Player.Instance.UpdateLastReTime(num);
        }
        if (ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power) < maxStamina)
        {
            Singleton<StrengthManager>.Instance.StartUpdateStrength(num4);
        }
    }

    public void StartUpdateStrength()
    {
        if (!this.isUpdateTime)
        {
            int lastStaminaReTime = Player.Instance.LastStaminaReTime;
            int num = CommonMethodMgr.ConvertTimeToSeconds();
            if (num <= lastStaminaReTime)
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
            this.updateTime = num + StrengthManager.STRENGTH_UPDATE;
            TimerManager.StartTimer(new TimerCallBack(this.UpdateStrength), (float)StrengthManager.STRENGTH_UPDATE);
        }
    }

    public void StartUpdateStrength(int ed)
    {
        if (!this.isUpdateTime)
        {
            this.isUpdateTime = true;
            int num = CommonMethodMgr.ConvertTimeToSeconds();
            this.updateTime = num + StrengthManager.STRENGTH_UPDATE - ed;
            TimerManager.StartTimer(new TimerCallBack(this.UpdateStrength), (float)(StrengthManager.STRENGTH_UPDATE - ed));
        }
    }

    private void UpdateStrength()
    {
        this.isUpdateTime = false;
        int playerMoneyNum = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);
        int maxStamina = Player.Instance.MaxStamina;
        int num = playerMoneyNum + 1;
        if (num > maxStamina)
        {
            return;
        }
        Player.Instance.UpdateLastReTime(this.updateTime);
        ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, 1);
        if (num < maxStamina)
        {
            this.StartUpdateStrength(0);
        }
    }

    public void OpenWindow()
    {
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
            if (now.Date != dateTime.Date)
            {
                Player.Instance.UpdateCurDayCount(0);
                Player.Instance.UpdateBuyStaminaTime(now.ToString("yyyy-MM-dd"));
            }
            int curDayBuyCount = Player.Instance.CurDayBuyCount;
            int powerBuyTimes = vipTable.powerBuyTimes;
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
        return vip > 2;
    }

    public string GetMoneyString(int type)
    {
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
