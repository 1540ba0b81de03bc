/*
 * The pre-battle popup for one level. show fills the title, power, three-star condition, cost row
 * and up to four reward slots from a LevelTable row. startBtnClick then checks the cost. If power
 * runs short it opens a recharge window; if a type 2 level lacks its entry item it opens a
 * purchase prompt; otherwise it starts the battle through LevelManager. buyEnergy is the purchase
 * prompt's OK callback and relies on itemShop, which startBtnClick fills in first. Button handlers
 * are attached in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Cmd;

public class LevelStartPop : MonoBehaviour
{
    LevelTable levelTable;
    public GameObject closeBtn;
    public GameObject startBtn;
    public UILabel titleLabel;
    public UILabel liLabel;
    public UILabel threeLabel;
    public UILabel tiliLabel;
    public UILabel jueLabel;
    public GameObject norXiao;
    public GameObject hardXiao;
    public List<ItemWindow> items = new List<ItemWindow>();

    ShopitemTable itemShop;

    public void show(LevelTable lt, bool isCanStart)
    {
        gameObject.SetActive(true);
        AudioManager.PlaySound(AudioEnum.OpenWindow, transform, 1f);

        levelTable = lt;

        // isCanStart only hides or shows the start button; the popup itself always opens.
        startBtn.SetActive(isCanStart);

        titleLabel.text = string.Format(Localization.Get("LevelNum"), SceneTool.AlabToZh(lt.index));
        liLabel.text = lt.power.ToString();
        showThreeLabel(lt.starType23, lt.starNum3);

        // Type 1 shows the energy-cost row and type 2 the item-count row; any other type leaves
        // both rows as a previous call set them.
        if (lt.type == 1)
        {
            norXiao.SetActive(true);
            hardXiao.SetActive(false);

            tiliLabel.text = lt.useEnergy.ToString();
        }
        else if(lt.type == 2)
        {
            norXiao.SetActive(false);
            hardXiao.SetActive(true);

            jueLabel.text = lt.useItemNum.ToString();
        }

        // Only the first min(4, awardNum.Length) slots are touched, and items must have that many
        // entries. Slots with an award of zero or less are hidden, and slots past the array length
        // keep whatever state they were last given.
        int l = lt.awardNum.Length;
        for (int i = 0; i < 4; i++)
        {
            if (i < l)
            {
                if (lt.awardNum[i] > 0)
                {
                    items[i].gameObject.SetActive(true);
                    items[i].init(lt.awardNum[i], true, false);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
            
        }

    }

    public void hide()
    {
        // hide also shows the window's main award button again, which ShowStartPop may have
        // hidden.
        AudioManager.PlaySound(AudioEnum.CloseWindow, transform.parent, 1f);
        gameObject.SetActive(false);

        Singleton<LevelManager>.Instance.ShowMainAwardBtn(true);
    }

    void Awake()
    {
        UIEventListener.Get(startBtn).onClick += startBtnClick;
        UIEventListener.Get(closeBtn).onClick += closeBtnClick;
    }

    void OnDestroy()
    {
        UIEventListener.Get(startBtn).onClick -= startBtnClick;
        UIEventListener.Get(closeBtn).onClick -= closeBtnClick;
    }

    void closeBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform.parent, 1f);
        hide();
    }

    void startBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform.parent, 1f);

        // Only the energy cost is checked, against the Power balance; a cost of zero or less skips
        // the check.
        int cost = levelTable.useEnergy;

        if(cost > 0)
        {
            int heroStr = ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Power);

            if(heroStr < cost)
            {
                Singleton<SDKManager>.Instance.PayWay = "battle";

                WindowBase wb = WindowManager.OpenWindow(3010);
                // Pins the recharge window's panel to start at render queue 4000 instead of the
                // automatic ordering.
                wb.MainPanel.renderQueue = UIPanel.RenderQueue.StartAt;
                wb.MainPanel.startingRenderQueue = 4000;

                return;
            }
        }

        if (levelTable.type == 2)
        {
            CommonItem pitem = ItemDataManager.Instance.GetItemFromID(levelTable.useItem);
            // A missing item counts as holding none.
            if(pitem == null || pitem.ItemCount < levelTable.useItemNum)
            {
                TableDataDict shopitem = TableManager.GetTable((int)TableID.ShopitemTableID);
                // Scans every shop row. If several rows sell the same item, the last one
                // enumerated wins. itemShop is never cleared, so when no row matches it keeps a
                // value from an earlier click.
                foreach (KeyValuePair<int, TableBaseData> s in shopitem.TableDatas)
                {
                    ShopitemTable sit = (ShopitemTable)s.Value;

                    if (sit.ItemID == levelTable.useItem)
                    {
                        itemShop = sit;
                    }
                }

                if (itemShop != null)
                {
                    PopupWindow pw = PopupWindow.Open();
                    pw.setTile(Localization.Get("Level_Start_MenPiao"));
                    pw.setContext(Localization.Get("Level_Start_MenPiao_Context"));
                    pw.setTip(Localization.Get("Level_Start_MenPiao_Tip"));
                    pw.setCancelLabel(Localization.Get("Cancel"));
                    pw.setOkLabel(string.Format(Localization.Get("Buy_Num"), itemShop.BuyCurrencyNum));
                    pw.setOkCallBack(buyEnergy, itemShop.BuyCurrencyNum);
                    pw.setCancelCallBack(cancelBuy, null);
                    pw.setOkIcon(CommonMethodMgr.GetMoneyIcon(CommonMethodMgr.GetMoneyTypeFromType(itemShop.BuyCurrencyType)));
                }

                // Returns whether or not a prompt was shown, so a type 2 level without enough
                // entry items never starts from this click.
                return;
            }
        }

        CommonMethodMgr.CheckBattleSequenceHero();

        Singleton<LevelManager>.Instance.StartBattle(levelTable);          
    }

    /// <summary>
    /// money is the BuyCurrencyNum handed to setOkCallBack. If the spend succeeds, one entry item
    /// is added and LevelManager refreshes the count. The battle is not started here, so the player
    /// has to press start again.
    /// </summary>
    void buyEnergy(object money)
    {
        Singleton<SDKManager>.Instance.PayWay = "battle";

        if (CommonMethodMgr.UseCoin((MoneyType)itemShop.BuyCurrencyType, (int)money))
        {
            ItemDataManager.Instance.AddItemByID(levelTable.useItem, 1, true);
            Singleton<LevelManager>.Instance.ChangeHeadNum();
        }

    }

    void cancelBuy(object ob)
    {
    }

    /// <summary>
    /// Type 1 chooses between two messages, and num3 of 1 or less picks the one without a number.
    /// Type 2 formats num3 into a third message. Other types leave the label unchanged.
    /// </summary>
    void showThreeLabel(int type, int num3)
    {
        if(type == 1)
        {
            if (num3 <= 1)
            {
                threeLabel.text = Localization.Get("NoBloodPass");
            }
            else
            {
                threeLabel.text = string.Format(Localization.Get("NumBloodPass"), num3);
            }
            
        }
        else if(type == 2)
        {
            threeLabel.text = string.Format(Localization.Get("NumHitPass"), num3);
        }
    }
}
