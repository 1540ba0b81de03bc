/*
 * Contract between game code and a platform SDK covering payment, level and upgrade analytics
 * events, player data sync, and query methods whose answers come back from the platform side.
 */
using UnityEngine;

public interface IPlatformSDK
{
    void initSDK();
    void test();

    void doPay(string product);
    void doWeiPay(string product);

    void doEvent(string eve);
    void startLevel(string lv);
    void failLevel(string lv);
    void finishLevel(string lv);

    void umengPay(float money);

    void moreGame();

    void qihuLogin();

    void gamePause();

    /// <summary>
    /// Takes one hero's id, level, four skill values and gear values as plain ints; saving them is
    /// the separate SaveHerosData call.
    /// </summary>
    void setHeroData(int id, int lv, int skill1, int skill2, int skill3, int skill4, int wj, int wq, int head, int belt, int body, int shoe);
    void SaveHerosData();

    void setUserData(int diamond, int coin, int vip, int stone, int ticket);

    void addHero(int id);

    void setVip(int vip);

    /// <summary>
    /// Overloads of the single-string startLevel and finishLevel that add difficulty and per-run
    /// statistics, including id, DPS and HP for three heroes.
    /// </summary>
    void startLevel(string lv, int diff, int qian, int zhong, int hou);
    void finishLevel(string lv, int diff, string res, int star, int time, int skill, int alt, int relive, int food, int dd, int dc, int ds, int dt, int oneId, float oneDps, float oneHp, int twoId, float twoDps, float twoHp, int threeId, float threeDps, float threeHp);

    void heroLevelUp(int id);
    void refineArm(int id);
    void strengArm(int id);
    void strengEquip(int id, int equip);
    void skillUp(int id, int skill);

    void sign();

    void onPayEvent(string EventId, string buyWay, string money);
    void EnterShopEvent(string entryMode);
    void notMoneyBuy(string buyEventId, int count);

    /// <summary>
    /// These return values instead of sending data, so callers branch on the platform's answer.
    /// </summary>
    bool getFirstGiftPopCtl();
    bool getFailedGiftPopCtl();
    bool getWinGiftPopCtl();
    bool getGJPopCtl();
    bool getBuyTips();
    int getBtnTxtCtl();

    void getExchangeItem(string code);
    void doClickEvent(string evt);
    void doBuyEvent(string expendGoods, string takeGoods, int expendCount, string buyWay, int result);
    void CallPhone(string number);
}
