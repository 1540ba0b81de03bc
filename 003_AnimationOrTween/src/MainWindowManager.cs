/*
 * Bridges game messages to the main window. Init subscribes handlers to Messenger ids, and each
 * handler updates the MainWindow given to SetWindow when one is set. The weapon, equip, skill,
 * player and VIP red-point flags are kept here, so the Change*Red methods can apply them to the
 * window at any time, including after a new window is set. New hero ids for the battle button
 * collect in NewHeroLsit until CloseGotoBattleRed empties it. Arrow clicks and label setup are
 * passed on to MainAvatarManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainWindowManager : Singleton<MainWindowManager> {

    private MainWindow m_window;

    private bool m_weaponPoint = false;
    private bool m_equipPoint = false;
    private bool m_skillPoint = false;
    private bool m_playerPoint = false;
    private bool m_vipPoint = false;

    public List<int> NewHeroLsit = new List<int>();

    /// <summary>
    /// May be called with null; every handler checks the window before
    /// touching it.
    /// </summary>
    public void SetWindow(MainWindow mw) {
        m_window = mw;
    }

    public void Init() {
        Messenger.RemoveListener(130001u, onFightChange);
        Messenger.AddListener(130001u, onFightChange, true, 8u);

        Messenger.RemoveListener(102u, onGoldChange);
        Messenger.AddListener(102u, onGoldChange, true, 8u);

        Messenger.RemoveListener(103u, onDiamondChange);
        Messenger.AddListener(103u, onDiamondChange, true, 8u);

        Messenger.RemoveListener(104u, onStrengthChange);
        Messenger.AddListener(104u, onStrengthChange, true, 8u);

        Messenger.RemoveListener<int>(140002u, onVipChange);
        Messenger.AddListener<int>(140002u, onVipChange, true, 8u);

        Messenger.AddListener<int>(300u, onGiftBagSolded, true, 8u);

        Messenger.RemoveListener<WindowType, bool>(400u, onRedStateChange);
        Messenger.AddListener<WindowType, bool>(400u, onRedStateChange, true, 8u);

        Messenger.RemoveListener<int>(401u, GotoBattleRedChange);
        Messenger.AddListener<int>(401u, GotoBattleRedChange, true, 8u);
    }

    private void onGoldChange()
    {
        if(m_window != null)
        {
            m_window.ChangeGold();
        }
    }

    private void onDiamondChange()
    {
        if (m_window != null)
        {
            m_window.ChangeDiamond();
        }
    }

    private void onVipChange(int vip)
    {
        // The VIP red point is recomputed from the player's level, not from the passed value. This
        // happens before the window check, so the flag stays current even without a window.
        ChangeVipRed();
        if (m_window != null)
            m_window.ChangeVip();
    }

    private void onStrengthChange()
    {
        if (m_window != null)
        {
            m_window.ChangeStrenth();
        }
    }

    private void onFightChange() {
        if (m_window != null) {
            m_window.ChangeFight();
        }
    }

    private void onGiftBagSolded(int giftType) {
        if (m_window != null) {
            m_window.HideGiftBag(giftType);
        }
    }

    private void onRedStateChange(WindowType type, bool state)
    {
        // Stores the flag for the four windows that have a red point and reapplies it; other
        // window types are ignored.
        switch (type)
        {
            case WindowType.CharacterWindow:
                m_playerPoint = state;
                this.ChangePlayerRed();
                break;
            case WindowType.WeaponWindow:
                m_weaponPoint = state;
                this.ChangeWeaponRed();
                break;
            case WindowType.EquipsWindow:
                m_equipPoint = state;
                this.ChangeEquipRed();
                break;
            case WindowType.SkillUpgradeWindow:
                m_skillPoint = state;
                this.ChangeSkillRed();
                break;
        }
    }

    /// <summary>
    /// Ids are appended without a duplicate check, and the list is emptied only by
    /// CloseGotoBattleRed.
    /// </summary>
    private void GotoBattleRedChange(int heroid) {
        NewHeroLsit.Add(heroid);
        if (m_window != null) {
            m_window.GotoBattleRedPoint.SetActive(true);
            m_window.GotoBattleScale.enabled = true;
        }
    }

    public void ShowHeroName(bool enable) {
        if (m_window != null) {
            m_window.LevelNameLabel.gameObject.SetActive(enable);
        }
    }

    public void ChangeHeroNameLevel(int level, string name, Vector3 pos) {
        if (m_window != null) {
            m_window.LevelNameLabel.transform.localPosition = pos;
            // Level and name are joined with no separator: level 5 and "Hero" give "LV.5Hero".
            m_window.LevelNameLabel.text = "LV." + level + name;
        }
    }

    public void ShowLeftArrow(bool enable) {
        if (m_window != null) {
            m_window.LeftArrow.SetActive(enable);
        }
    }

    public void ShowRightArrow(bool enable) {
        if (m_window != null) {
            m_window.RightArrow.SetActive(enable);
        }
    }

    public void LeftArrowClick() {
        Singleton<MainAvatarManager>.Instance.ShowLeftHero();
    }

    public void RightArrowClick() {
        Singleton<MainAvatarManager>.Instance.ShowRightHero();
    }

    public void InitLevelName() {
        Singleton<MainAvatarManager>.Instance.InitLevelName();
    }

    public void InitArrow() {
        Singleton<MainAvatarManager>.Instance.InitArrowState();
    }

    public void SetTopState(bool enable) {
        if (m_window != null) {
            m_window.TopWidget.gameObject.SetActive(enable);
        }
    }

    public void HideBuyPanel() {
        m_window.HideBuyCharacterPanel();
    }


    public void SetGotoBattleState(bool state) {
        m_window.SetGotoBattleButtonState(state);
    }

    public void ShowBuyCharacterButton(int heroid) {
        if (m_window != null) {
            // The hero must exist in Player. A hero whose attribute 4 equals 1 gets the buy button
            // state false; any other value gives true.
            Hero hero = Player.Instance.GetSpecificHero(heroid);
            if (hero.CharacterAttribute.GetValue(4) == 1) {
                m_window.SetBuyButtonState(false, heroid);
            } else {
                m_window.SetBuyButtonState(true, heroid);
            }
        }
    }

    public void AddStrengthClick()
    {
        int playerMoney = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);
        int strengthMax = Player.Instance.MaxStamina;
        // When the Power money is at or above MaxStamina, a one-button notice opens and nothing
        // else happens. Otherwise PayWay is set to "main" before window 3010 opens.
        if(playerMoney >= strengthMax)
        {
            PopupWindow pw = PopupWindow.Open();
            pw.setOneBtn();
            pw.setTile(Localization.Get("Strength_Use_Prompt"));
            pw.setContext(Localization.Get("Strength_Is_Full"));
            pw.setOkLabel(Localization.Get("Confirm"));
            return;
        }
        Singleton<SDKManager>.Instance.PayWay = "main";
        WindowManager.OpenWindow(3010, null);
    }
    
    public void ChangePlayerRed() {
        if (m_window != null) {
            m_window.PlayerRedPoint.gameObject.SetActive(m_playerPoint);
        }
    }

    public void ChangeWeaponRed() {
        if (m_window != null) {
            m_window.WeaponRedPoint.gameObject.SetActive(m_weaponPoint);
            m_window.WeaponScale.enabled = m_weaponPoint;
            // The scale tween runs only while the flag is on. Turning it off leaves the last
            // tweened scale, so the scale is reset to one; ChangeEquipRed and ChangeSkillRed do
            // the same.
            if (!m_weaponPoint) {
                m_window.WeaponScale.transform.localScale = Vector3.one;
            }
        }
    }

    public void ChangeEquipRed() {
        if (m_window != null) {
            m_window.EquipRedPoint.gameObject.SetActive(m_equipPoint);
            m_window.EquipScale.enabled = m_equipPoint;
            if (!m_equipPoint) {
                m_window.EquipScale.transform.localScale = Vector3.one;
            }
        }
    }

    public void ChangeSkillRed() {
        if (m_window != null) {
            m_window.SkillRedPoint.gameObject.SetActive(m_skillPoint);
            m_window.SkillScale.enabled = m_skillPoint;
            if (!m_skillPoint) {
                m_window.SkillScale.transform.localScale = Vector3.one;
            }
        }
    }

    //去战斗关闭通知
    public void CloseGotoBattleRed() {
        // Empties the whole hero list and stops the battle-button tween, resetting its scale like
        // the other red points.
        NewHeroLsit.Clear();
        if (m_window != null) {
            m_window.GotoBattleRedPoint.SetActive(false);
            m_window.GotoBattleScale.enabled = false;
            m_window.GotoBattleScale.transform.localScale = Vector3.one;
        }
    }

    public void ChangeVipRed() {
        // Shown below VIP level 3: level 2 shows it, and level 3 hides it.
        m_vipPoint = Player.Instance.VipLevel < 3;
        if (m_window != null) {
            m_window.VipRedPoint.gameObject.SetActive(m_vipPoint);
        }
    }
}
