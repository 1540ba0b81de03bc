/*
 * Implements IPlatformSDK on Android by forwarding each call over JNI to two Java targets.
 * Payment, login, pause, phone and popup-control queries call instance methods on the current
 * Unity activity. Analytics records are static calls on the agent class; the larger records are
 * first packed into a string dictionary and converted to a java.util.HashMap. Level progress and
 * payment amounts also go to Umeng directly. initSDK must run before any other member, because it
 * is the only place the three JNI fields are set, and every other method dereferences one of them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AndroidSDK : IPlatformSDK
{
    //product list
    public const string PAY_JEWELS_60 = "jewels_60";
    public const string PAY_JEWELS_150 = "jewels_150";
    public const string PAY_JEWELS_300 = "jewels_300";
    public const string RELIVE = "relive";
    public const string POWER = "power";
    public const string GOLD_30W = "gold_30w";
    public const string GIFT_VIP1 = "gift_vip1";
    public const string GIFT_VIP2 = "gift_vip2";
    public const string GIFT_VIP3 = "gift_vip3";
    public const string FULL_LV = "fulllv";
    public const string GIFT_WULING = "gift_wuling";
    public const string GIFT_ZHIZUN = "gift_zhizun";
    public const string GIFT_SUPER = "gift_super";
    public const string GIFT_ACT = "gift_act";
    public const string GIFT_PASS = "gift_pass";
    /// <summary>
    /// These WeChat ids have no entry in SDKHandler.ProductPrice, so a successful purchase of one
    /// is broadcast without a umengPay report.
    /// </summary>
    public const string PAY_WEIXIN_60 = "wx60";
    public const string PAY_WEIXIN_300 = "wx300";
    public const string PAY_WEIXIN_1000 = "wx1000";
    //InitNoviceGold
    public const string FIRST_RELIFE = "first_relive";
    public const string FIRST_GOLD = "novice_gold";


    /// <summary>
    /// Holds the current Unity activity; every instance-method call in this class goes through it.
    /// </summary>
    AndroidJavaObject mJavaObject;
    AndroidJavaClass mJavaClass;
    /// <summary>
    /// Static entry point of the agent library; it receives all CallStatic analytics records.
    /// </summary>
    AndroidJavaClass mAgentClass;

    #region IPlatformSDK 实现
    //初始化SDK
    public void initSDK()
    {
        mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mAgentClass = new AndroidJavaClass("com.alnodex.agent.AlnoDexAgent");
        // The activity can only be read from UnityPlayer's static field, so the UnityPlayer class
        // must be loaded before the activity is read, and the activity must exist before InitUnity
        // is called.
        mJavaObject = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        mAgentClass.CallStatic("InitUnity", mJavaObject, "YOUR_AGENT_APP_KEY");
    }

    /// <summary>
    /// Builds a Java HashMap from the dictionary by calling put through raw JNI. An empty
    /// dictionary yields an empty map.
    /// </summary>
    private static AndroidJavaObject ToJavaHashMap(Dictionary<string, string> dic)
    {
        var hashMap = new AndroidJavaObject("java.util.HashMap");
        // The put method ID is looked up once on the map's class, using the erased generic
        // signature put(Object, Object) returning Object, and is reused for every entry.
        var putMID = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
        // This argument array is reused for each entry and overwritten before every put.
        object[] args = new object[2];
        foreach (var kv in dic)
        {
            // Each key and value becomes a java.lang.String. The using blocks release the C#
            // wrappers after each put, while the map keeps its own references to the Java strings.
            using (var k = new AndroidJavaObject("java.lang.String", kv.Key))
            using(var v = new AndroidJavaObject("java.lang.String", kv.Value))
            {
                args[0] = k;
                args[1] = v;
                // CreateJNIArgArray turns the two wrappers into JNI arguments. The previous value
                // that put returns is ignored.
                AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), putMID, AndroidJNIHelper.CreateJNIArgArray(args));
            }
        }
        return hashMap;
    }

    public void test()
    {
        // Calls the activity's GetInt with 100 and logs the int it returns.
        int a  = mJavaObject.Call<int>("GetInt", 100);
        Debug.Log(a);
    }
    //支付
    public void doPay(string product)
    {
        // Fire-and-forget: the purchase outcome is not returned from this call.
        mJavaObject.Call("DoPay", product);
    }
    public void doWeiPay(string product)
    {
        mJavaObject.Call("WeiChatPay", product);
    }

    public void doEvent(string eve)
    {
        Umeng.Analytics.Event(eve);
    }

    public void umengPay(float money)
    {
        // Reports the amount with a fixed pay source enum member and 0 as the third value.
        Umeng.GA.Pay(money, Umeng.GA.PaySource.移动, 0d);
    }

    //跳转游戏中心
    public void moreGame()
    {
        mJavaObject.Call("MoreGame");
    }

    public void qihuLogin()
    {
        mJavaObject.Call("DoLogin");
    }

    public void gamePause()
    {
        Debug.Log("GamePause");
    	mJavaObject.Call("GamePause");
    }

    //友盟统计当前关卡
    public void startLevel(string lv)
    {
        Debug.Log("startLevel " + lv);
        Umeng.GA.StartLevel(lv);
    }
    //失败
    public void failLevel(string lv)
    {
        Debug.Log("failLevel " + lv);
        Umeng.GA.FailLevel(lv);
    }
    //结束
    public void finishLevel(string lv)
    {
        Debug.Log("finishLevel " + lv);
        Umeng.GA.FinishLevel(lv);
    }

        /// <summary>
        /// Each int becomes a decimal string under a fixed key, and all twelve are sent to
        /// SetHeroData as one HashMap.
        /// </summary>
        public void setHeroData(int id, int lv, int skill1, int skill2, int skill3, int skill4, int wj, int wq, int head, int belt, int body, int shoe)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["id"] = id.ToString();
            dic["lv"] = lv.ToString();
            dic["skill1"] = skill1.ToString();
            dic["skill2"] = skill2.ToString();
            dic["skill3"] = skill3.ToString();
            dic["skill4"] = skill4.ToString();
            dic["wj"] = wj.ToString();
            dic["wq"] = wq.ToString();
            dic["head"] = head.ToString();
            dic["belt"] = belt.ToString();
            dic["body"] = body.ToString();
            dic["shoe"] = shoe.ToString();
            mAgentClass.CallStatic("SetHeroData", ToJavaHashMap(dic));

        }

        public void SaveHerosData()
        {
            mAgentClass.CallStatic("SaveHerosData");
        }

        public void setUserData(int diamond, int coin, int vip, int stone, int ticket)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["diamond"] = diamond.ToString();
            dic["coin"] = coin.ToString();
            dic["vip"] = vip.ToString();
            dic["stone"] = stone.ToString();
            dic["ticket"] = ticket.ToString();
            // JNI method names are case-sensitive, so this lowercase setUserData must match the
            // Java method exactly, unlike SetHeroData above.
            mAgentClass.CallStatic("setUserData", ToJavaHashMap(dic));
        }

        public void addHero(int id)
        {
            mAgentClass.CallStatic("addHero", id);
        }

        public void setVip(int vip)
        {
            mAgentClass.CallStatic("setVip", vip);
        }

        /// <summary>
        /// This overload sends the record to the agent. The single-argument startLevel sends only
        /// the level string to Umeng.
        /// </summary>
        public void startLevel(string lv, int diff, int qian, int zhong, int hou)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["lv"] = lv;
            dic["diff"] = diff.ToString();
            dic["qian"] = qian.ToString();
            dic["zhong"] = zhong.ToString();
            dic["hou"] = hou.ToString();
            mAgentClass.CallStatic("startLevel", ToJavaHashMap(dic));
        }

        /// <summary>
        /// Builds a 22-entry HashMap for the agent. Ints are written as plain decimal strings, and
        /// lv and res are passed as given.
        /// </summary>
        public void finishLevel(string lv, int diff, string res, int star, int time, int skill, int alt, int relive, int food, int dd, int dc, int ds, int dt,
            int oneId, float oneDps, float oneHp, int twoId, float twoDps, float twoHp, int threeId, float threeDps, float threeHp)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["lv"] = lv;
            dic["diff"] = diff.ToString();
            dic["res"] = res;
            dic["star"] = star.ToString();
            dic["time"] = time.ToString();
            dic["skill"] = skill.ToString();
            dic["alt"] = alt.ToString();
            // The key here is the RELIVE constant, so it is the same string as the revive product
            // id.
            dic[RELIVE] = relive.ToString();
            dic["food"] = food.ToString();
            dic["dd"] = dd.ToString();
            dic["dc"] = dc.ToString();
            dic["ds"] = ds.ToString();
            dic["dt"] = dt.ToString();
            dic["oneid"] = oneId.ToString();
            // The floats use the "f2" format, so 3.5f becomes "3.50". The format follows the
            // current culture, so the decimal separator may differ by device.
            dic["onedps"] = oneDps.ToString("f2");
            dic["onehp"] = oneHp.ToString("f2");
            dic["twoid"] = twoId.ToString();
            dic["twodps"] = twoDps.ToString("f2");
            dic["twohp"] = twoHp.ToString("f2");
            dic["threeid"] = threeId.ToString();
            dic["threedps"] = threeDps.ToString("f2");
            dic["threehp"] = threeHp.ToString("f2");

            mAgentClass.CallStatic("finishLevel", ToJavaHashMap(dic));
        }

        public void heroLevelUp(int id)
        {
            // Primitive ints are passed straight through CallStatic, so the Java methods must take
            // int parameters in this order.
            mAgentClass.CallStatic("heroLevelUp", id);
        }

        public void refineArm(int id)
        {
            mAgentClass.CallStatic("refineArm", id);
        }

        public void strengArm(int id)
        {
            mAgentClass.CallStatic("strengArm", id);
        }

        public void strengEquip(int id, int equip)
        {
            mAgentClass.CallStatic("strengEquip", id, equip);
        }

        public void skillUp(int id, int skill)
        {
            mAgentClass.CallStatic("skillUp", id, skill);
        }

        public void sign()
        {
            mAgentClass.CallStatic("sign");
        }
        //支付接口
        public void onPayEvent(string EventId, string buyWay, string money)
        {
            // All three values are forwarded as strings, with money included.
            mAgentClass.CallStatic("onPayEvent", EventId, buyWay, money);
        }

        //进入物品商店
        public void EnterShopEvent(string entryMode)
        {
            mAgentClass.CallStatic("EnterShopEvent", entryMode);
        }

        //获得游戏道具
        public void notMoneyBuy(string buyEventId, int count)
        {
            mAgentClass.CallStatic("notMoneyBuy", buyEventId, count);
        }

        /**
         * 获取首次弹出礼包
         */
        public bool getFirstGiftPopCtl()
        {
            // Each popup getter makes a synchronous JNI call on the activity and returns its Java
            // boolean.
            return mJavaObject.Call<bool>("getFirstGiftPopCtl");
        }

        /**
         * 失败礼包
         */
        public bool getFailedGiftPopCtl()
        {
            return mJavaObject.Call<bool>("getFailedGiftPopCtl");
        }

        /**
         * 胜利礼包
         */
        public bool getWinGiftPopCtl()
        {
            return mJavaObject.Call<bool>("getWinGiftPopCtl");
        }

        /**
         * 功加强弹出
         */
        public bool getGJPopCtl()
        {
            return mJavaObject.Call<bool>("getGJPopCtl");
        }

        /**
         * 购物打折按钮
         */
        public bool getBuyTips()
        {
            return mJavaObject.Call<bool>("getBuyTips");
        }

        /**
         * 购物优惠文本
         */
        public int getBtnTxtCtl()
        {
            // Unlike the getters above, this one returns an int rather than a flag.
            return mJavaObject.Call<int>("getBtnTxtCtl");
        }
    
        /**
         * 获取道具兑换码
         */
        public void getExchangeItem(string code)
        {
            // Passes the code to the activity's GetExchangeProp and returns nothing here.
            mJavaObject.Call("GetExchangeProp", code);
        }

        /**
         * 统计按钮点击量
         */
        public void doClickEvent(string evt)
        {
            mAgentClass.CallStatic("doClickEvent", evt);
        }

        public void doBuyEvent(string expendGoods, string takeGoods, int expendCount, string buyWay, int result)
        {
            // Arguments are sent in declared order, two strings, an int, a string and an int, so
            // the Java signature must match.
            mAgentClass.CallStatic("doBuyEvent", expendGoods, takeGoods, expendCount, buyWay, result);
        }

        public void CallPhone(string number)
        {
            mJavaObject.Call("CallPhone", number);
        }
    #endregion
}
