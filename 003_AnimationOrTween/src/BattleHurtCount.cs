/*
 * Fills the damage ranking after a victory from GameCoreController's per-hero damage, then hands
 * control back to the win panel. InitBanner sorts damage from highest to lowest, opens a banner
 * for each team hero that has an entry, appends team heroes with no entry at zero damage, and
 * hides the leftover banners. Hide restarts the win panel's effect, so Open must be given that
 * panel before either button is used.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BattleHurtCount : MonoBehaviour {
    public List<BattleHurtBanner> HurtBanner = new List<BattleHurtBanner>();

    public GameObject closeBtn;
    public GameObject okBtn;

    private BattlePanelWin panelWin;

    private void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = CloseClick;
        UIEventListener.Get(okBtn).onClick = OkClick;
    }

    public void Open(BattlePanelWin win)
    {
        panelWin = win;
        gameObject.SetActive(true);
        InitBanner();
    }

    public void Hide()
    {
        panelWin.StartEffect();
        gameObject.SetActive(false);
    }

    private void InitBanner()
    {
        var total = 0f;
        var index = 0;
        // Entries are inserted in descending damage order, and the key loop below relies on that
        // order to rank heroes.
        var orderDic = GameCoreController.Instance.HerosHurtValue.OrderByDescending(i => i.Value).ToDictionary(k => k.Key, v => v.Value);
        foreach (var val in orderDic.Values)
            total += val;
        
        var heroList = new List<Hero>();

        // Keys are hero RoleIDs; damage recorded for a role that isn't in BattleSequenceHero gets
        // no banner but still counts in the total.
        foreach (int key in orderDic.Keys)
        {
            for (int i = 0; i < Player.Instance.BattleSequenceHero.Count; i++)
            {
                Hero hero = Player.Instance.BattleSequenceHero[i];
                if (hero.RoleID == key)
                {
                    HurtBanner[index].Open(hero, total, orderDic[key]);
                    index++;
                }
            }
        }

        // Team heroes with no damage entry follow the ranked ones and show 0 and 0.00%.
        for (int i = 0; i < Player.Instance.BattleSequenceHero.Count ; i++)
        {
            Hero hero = Player.Instance.BattleSequenceHero[i];
            if(!orderDic.ContainsKey(hero.RoleID))
            {
                HurtBanner[index].Open(hero, total, 0);
                index++;
            }
        }

        // Banners past the last filled index are hidden: a two-hero team with three banners hides
        // the third.
        for (int i = index; i < HurtBanner.Count; i++)
        {
            HurtBanner[i].Hide();
        }
    }

    private void CloseClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        Hide();
    }

    private void OkClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
        Hide();
    }
}
