/*
 * Runs the popup shown when the battle is lost. From it the player can pay to revive the team, or
 * close it and go on to the lose panel. Awake caches the head, death-mark and name widgets of each
 * entry in Heads and sends both buttons to ButtonClick. Show must run each time the panel opens:
 * it picks first-time or repeat pricing from the Battle_First_Relive preference, refills the
 * portraits through Datainit and restarts a five-step countdown driven by InvokeRepeating. Buying
 * subscribes relivePay to the pay-result message before payment starts, and a successful result
 * restarts the battle, revives every hero and hides the panel.
 */
using System;
using UnityEngine;

public class BattleHeroDiePanel : MonoBehaviour
{
    /// <summary>
    /// Each entry needs children named HeadSprite, DieSprite and NameLabel; Awake builds three
    /// parallel lists from them in the same order, and Datainit indexes those lists 0 to 2, so at
    /// least three entries are expected.
    /// </summary>
    public System.Collections.Generic.List<GameObject> Heads;
    public GameObject CloseBtn;
    public GameObject BuyBtn; 
    public GameObject Focus;
    public UILabel BuyLabel;
    public UILabel TipBuyLabel;
    [HideInInspector]
    public GameObject CachedObj;
    [HideInInspector]
    public Transform CachedTrans;
    public BattleChangeCharacter ChangeCharacter;
    public GameObject TitleFirst;
    public GameObject TitleLabel;
    public GameObject TimeClose;
    public UILabel TimeLabel;
    public UILabel DetailLabel;
    private System.Collections.Generic.List<UISprite> HeadSprites = new System.Collections.Generic.List<UISprite>();
    private System.Collections.Generic.List<UISprite> DieSprites = new System.Collections.Generic.List<UISprite>();
    private System.Collections.Generic.List<UILabel> NameLabels = new System.Collections.Generic.List<UILabel>();
    private GameObject m_FocusObj;
    /// <summary>
    /// Countdown value; Show resets it to 5 before each run.
    /// </summary>
    private int TimeInt = 5;
    private bool StartTime;
    /// <summary>
    /// Found among the parents in Awake; the close button asks it to hide this panel.
    /// </summary>
    private BattleWindow battlewindow;

    private void Awake()
    {
        for (int i = Heads.Count,j = 0; j < i; j++ )
        {
            UISprite Head = Heads[j].transform.FindChild("HeadSprite").GetComponentInChildren<UISprite>();
            UISprite Die = Heads[j].transform.FindChild("DieSprite").GetComponentInChildren<UISprite>();
            UILabel Name =  Heads[j].transform.FindChild("NameLabel").GetComponentInChildren<UILabel>();
            HeadSprites.Add(Head);
            DieSprites.Add(Die);
            NameLabels.Add(Name);
        }

        // Both buttons share one handler, which tells them apart by comparing hash codes.
        UIEventListener.Get(CloseBtn).onClick = ButtonClick;
        UIEventListener.Get(BuyBtn).onClick = ButtonClick;

        battlewindow = GetComponentInParent<BattleWindow>();
        CachedObj = gameObject;
        CachedTrans = transform;
    }

    public void Show()
    {
        if (Singleton<SDKManager>.Instance.ShowMoneyTip())
        {
            TipBuyLabel.gameObject.SetActive(true);
        }
        else
        {
            TipBuyLabel.gameObject.SetActive(false);
        }

        // 0 means no paid revive has succeeded yet; relivePay writes 1 on success, so the
        // first-time title and the 0.1 price show until then, and the repeat title and the price
        // of 4 after.
        int first = PlayerPrefs.GetInt("Battle_First_Relive", 0);
        TitleFirst.SetActive(first == 0);
        TitleLabel.SetActive(first != 0);
        if (first == 0)
        {
            BuyLabel.text = Singleton<SDKManager>.Instance.GetReLifeString(0.1f);
            DetailLabel.text = "复活继续战斗仅需0.1元";
        }
        else
        {
            BuyLabel.text = Singleton<SDKManager>.Instance.GetReLifeString(4f);
            DetailLabel.text = "复活继续战斗仅需4元";
        }

        Datainit();
        StartTime = true;
        TimeInt = 5;
        TimeClose.SetActive(true);
        // The first call fires at once, then one follows each second; because ChangeTime
        // decrements before it displays, the label reads 4, 3, 2, 1 and the timer object hides on
        // the fifth call, about four seconds after Show.
        InvokeRepeating("ChangeTime", 0, 1);
    }

    private void ChangeTime()
    {
        // Cancels its own repeating call when the count reaches zero, so no further ticks run.
        TimeInt--;
        if (TimeInt <= 0)
        {
            CancelInvoke("ChangeTime");
            TimeClose.SetActive(false);
        }
        else
        {
            TimeLabel.text = TimeInt.ToString();
        }
    }

    private void Datainit()
    {
        //判断死亡面板 是否是3队员的死亡
        var seq = Player.Instance.BattleSequenceHero;
        // Slot i is filled only when i is below the team size; otherwise it shows the empty
        // portrait with no death mark and no name.
        var sequenceLen = seq.Count;
        var n = 0;
        for (var i = 0; i < 3; i++)
        {
            if (i < sequenceLen)
            {
                Hero hero = null;
                // n is shared across slots and only grows, so each filled slot takes the next
                // non-null hero at sequence positions 1 to 3 after those already used.
                while(n++ < 3){
                    hero = Player.Instance.GetCurSequenceBattleCharacter(n);
                    if(hero != null) break;
                }
                
                HeadSprites[i].spriteName = CommonMethodMgr.GetSquareHeadSprite(hero.JobID, 1);
                DieSprites[i].enabled = true;
                // The level and the name are joined with no separator, so level 12 and name X give
                // Lv.12X.
                NameLabels[i].text = "Lv." + hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL) + hero.RoleProperAttrTable.name;
            }
            else
            {
                HeadSprites[i].spriteName = "battle_img_fh_por";
                DieSprites[i].enabled = false;
                NameLabels[i].text = string.Empty;
            }
        }
    }

    public void ButtonClick(GameObject button)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        int hash = button.GetHashCode();
        if (hash == BuyBtn.GetHashCode())
        {
            // Removing before adding keeps exactly one subscription of relivePay, even after
            // repeated taps.
            Messenger.RemoveListener<string, bool>(800u, relivePay);
            Messenger.AddListener<string, bool>(800u, relivePay);
            int first = PlayerPrefs.GetInt("Battle_First_Relive", 0);

            if (first == 0)
            {
                // The product id chosen here must match the ids relivePay accepts and the keys it
                // looks up in SDKHandler.ProductPrice.
                Singleton<SDKManager>.Instance.doPay("first_relive");
            }
            else
            {
                Singleton<SDKManager>.Instance.doPay("relive");
            }
            
        }
        else if (hash == CloseBtn.GetHashCode())
        {
            // Closing gives up the revive: the die panel hides and BattleManager shows the lose
            // panel.
            battlewindow.HideDiePanel();
            Singleton<BattleManager>.Instance.ShowLosePanel();
        }
    }

    private void relivePay(string product, bool suc)
    {
        // Results for other products are ignored and leave the subscription in place; a result for
        // either revive product unsubscribes, whether it succeeded or failed.
        if (product == "relive" || product == "first_relive")
        {
            Messenger.RemoveListener<string, bool>(800u, relivePay);
            if (suc)
            {
                PlayerPrefs.SetInt("Battle_First_Relive", 1);
                // Counts revives in this battle; BattleManager reports it when the level ends and
                // zeroes it in BattleStart.
                Singleton<BattleManager>.Instance.ReliveTime++;
                Singleton<SDKManager>.Instance.doEvent("fee_life_suc");
                Singleton<SDKManager>.Instance.onPayEvent("fee_life_suc", "game", SDKHandler.ProductPrice[product].ToString());
                // ReStartBattle resets the current hero, the timer and the enemies and clears the
                // over flag before all heroes are revived and the switch bar is refreshed.
                Singleton<BattleManager>.Instance.ReStartBattle();
                Player.Instance.ResurrectionAllHero();
                ChangeCharacter.DataInit();
                CachedObj.SetActive(false);
            }
            else
            {
                Singleton<SDKManager>.Instance.doEvent("fee_life_fail");
                Singleton<SDKManager>.Instance.onPayEvent("fee_life_fail", "game", SDKHandler.ProductPrice[product].ToString());
            }
        }
    }
}
