/*
 * Forwards game-side calls to a platform SDK object that exists only on Android, and turns
 * purchase results into analytics event names. init picks the backend by runtime platform. After
 * that, each forwarding method calls through only when the backend is set, so elsewhere they do
 * nothing, the popup and tip getters return true and the button-text type falls back to 3. The
 * button-text builders re-read that type on every call and choose localized strings from it. The
 * diamond and gold purchase helpers register a reply listener with Messenger, start the payment,
 * and on the reply grant currency from the item tables and report the outcome. InitHeroDate
 * gathers hero and account stats from the player, skill and item managers and pushes them to the
 * SDK, saving heroes before sending account data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class SDKManager : Singleton < SDKManager > ,IPlatformSDK {
	/// <summary>
	/// Pairs an operation item id with a count; GetExchangeList builds these from a code string.
	/// </summary>
	public class ExchangeItem {
		public int id;
		public int num;
		public ExchangeItem(int id,int num) {
			this.id=id;
			this.num=num;
		}
		/// <summary>
		/// Looks the id up in the operation item table; the as-cast gives null when nothing or a
		/// different type comes back.
		/// </summary>
		public OperationitemTable GetItemTable() {
			OperationitemTable table=TableManager.GetTableData((int)TableID.OperationitemTableID,id)as OperationitemTable;
			return table;
		}
	}
	public const string GAME_ENTRYALL="game_entryall";
	public const string GAME_ENTRYPER="game_entryper";
	public const string GAME_STARTALL="game_startall";
	public const string GAME_STARTPER="game_Startper";
	public const string LV="lv_";
	public const string VIP="vip_";
	public const string FEE_GIFE_1_SUC="fee_gift_1_suc";
	public const string FEE_GIFE_1_FAIL="fee_gift_1_fail";
	public const string FEE_GIFE_2_SUC="fee_gift_2_suc";
	public const string FEE_GIFE_2_FAIL="fee_gift_2_fail";
	public const string FEE_GIFE_3_SUC="fee_gift_3_suc";
	public const string FEE_GIFE_3_FAIL="fee_gift_3_fail";
	public const string FEE_GIFE_4_SUC="fee_gift_4_suc";
	public const string FEE_GIFE_4_FAIL="fee_gift_4_fail";
	public const string FEE_GIFE_5_SUC="fee_gift_5_suc";
	public const string FEE_GIFE_5_FAIL="fee_gift_5_fail";
	public const string FEE_LIFE_SUC="fee_life_suc";
	public const string FEE_LIFE_FAIL="fee_life_fail";
	public const string FEE_HP_SUC="fee_hp_suc";
	public const string FEE_HP_FAIL="fee_hp_fail";
	public const string FEE_GOLD_SUC="fee_gold_suc";
	public const string FEE_GOLD_FAIL="fee_gold_fail";
	public const string FEE_DIAM1_SUC="fee_diam1_suc";
	public const string FEE_DIAM1_FAIL="fee_diam1_fail";
	public const string FEE_DIAM2_SUC="fee_diam2_suc";
	public const string FEE_DIAM2_FAIL="fee_diam2_fail";
	public const string FEE_DIAM3_SUC="fee_diam3_suc";
	public const string FEE_DIAM3_FAIL="fee_diam3_fail";
	public const string FEE_PER1_SUC="fee_per1_suc";
	public const string FEE_PER1_FAIL="fee_per1_fail";
	public const string FEE_PER2_SUC="fee_per2_suc";
	public const string FEE_PER2_FAIL="fee_per2_fail";
	public const string FEE_PER3_SUC="fee_per3_suc";
	public const string FEE_PER3_FAIL="fee_per3_fail";
	public const string FEE_PER4_SUC="fee_per4_suc";
	public const string FEE_PER4_FAIL="fee_per4_fail";
	public const string PROP="prop_";
	public const string CLOTHS="cloths_";
	/// <summary>
	/// Assigned only in init and only on Android; every null check below keys off this field.
	/// </summary>
	private IPlatformSDK mPlatformSDk;
	/// <summary>
	/// Passed as the buy-way argument of onPayEvent by the diamond and gold reply handlers.
	/// </summary>
	public string PayWay="other";
	public string BuyWay=AnalyticsEvent.MAIN_GUI;
	/// <summary>
	/// Static, so it is shared by every instance; BuyEventDic serializes whatever it holds at the
	/// time of the call.
	/// </summary>
	public static Dictionary<string,int> Takes=new Dictionary<string,int>();
	/// <summary>
	/// Must run before any forwarding has effect; calling initSDK alone on a fresh instance does
	/// nothing because the backend is still null.
	/// </summary>
	public void init() {
		if(Application.platform==RuntimePlatform.Android) {
			mPlatformSDk=new AndroidSDK();
		}
		initSDK();
	}
	public void initSDK() {
		if(mPlatformSDk!=null)
			mPlatformSDk.initSDK();
	}
	public void test() {
		if(mPlatformSDk!=null)
			mPlatformSDk.test();
	}
	/// <summary>
	/// With no backend the request is dropped and no reply follows, so a listener registered by
	/// BuyDiamodMoney or BuyGoldMoney stays registered.
	/// </summary>
	public void doPay(string product) {
		if(mPlatformSDk!=null) {
			mPlatformSDk.doPay(product);
		}
		else {
		}
	}
	public void doWeiPay(string product) {
		if(mPlatformSDk!=null) {
			mPlatformSDk.doWeiPay(product);
		}
		else {
		}
	}
	public void umengPay(float money) {
		if(mPlatformSDk!=null)
			mPlatformSDk.umengPay(money);
	}
	public void qihuLogin() {
		if(mPlatformSDk!=null)
			mPlatformSDk.qihuLogin();
	}
	/// <summary>
	/// Not forwarded to the backend; it has no effect.
	/// </summary>
	public void gamePause() {
	}
	public void startLevel(string lv) {
		if(mPlatformSDk!=null)
			mPlatformSDk.startLevel(lv);
	}
	public void failLevel(string lv) {
		if(mPlatformSDk!=null)
			mPlatformSDk.failLevel(lv);
	}
	public void finishLevel(string lv) {
		if(mPlatformSDk!=null)
			mPlatformSDk.finishLevel(lv);
	}
	public void setHeroData(int id,int lv,int skill1,int skill2,int skill3,int skill4,int wj,int wq,int head,int belt,
							int body,int shoe) {
		if(mPlatformSDk!=null)
			mPlatformSDk.setHeroData(id,lv,skill1,skill2,skill3,skill4,wj,wq,head,belt,body,shoe);
	}
	public void SaveHerosData() {
		if(mPlatformSDk!=null)
			mPlatformSDk.SaveHerosData();
	}
	public void setUserData(int diamond,int coin,int vip,int stone,int ticket) {
		if(mPlatformSDk!=null)
			mPlatformSDk.setUserData(diamond,coin,vip,stone,ticket);
	}
	public void addHero(int id) {
		if(mPlatformSDk!=null)
			mPlatformSDk.addHero(id);
	}
	public void setVip(int vip) {
		if(mPlatformSDk!=null)
			mPlatformSDk.setVip(vip);
	}
	/// <summary>
	/// Overload carrying a difficulty and three hero role ids; StartLevelEvent fills the ids from
	/// the battle lineup.
	/// </summary>
	public void startLevel(string lv,int diff,int qian,int zhong,int hou) {
		if(mPlatformSDk!=null)
			mPlatformSDk.startLevel(lv,diff,qian,zhong,hou);
	}
	public void finishLevel(string lv,int diff,string res,int star,int time,int skill,int alt,int relive,int food,
							int dd,int dc,int ds,int dt,int oneId,float oneDps,float oneHp,int twoId,float twoDps,float twoHp,
							int threeId,float threeDps,float threeHp) {
		if(mPlatformSDk!=null)
			mPlatformSDk.finishLevel(lv,diff,res,star,time,skill,alt,relive,food,dd,dc,ds,dt,oneId,oneDps,oneHp,twoId,twoDps,
									 twoHp,threeId,threeDps,threeHp);
	}
	public void heroLevelUp(int id) {
		if(mPlatformSDk!=null)
			mPlatformSDk.heroLevelUp(id);
	}
	public void refineArm(int id) {
		if(mPlatformSDk!=null)
			mPlatformSDk.refineArm(id);
	}
	public void strengArm(int id) {
		if(mPlatformSDk!=null)
			mPlatformSDk.strengArm(id);
	}
	public void strengEquip(int id,int equip) {
		if(mPlatformSDk!=null)
			mPlatformSDk.strengEquip(id,equip);
	}
	public void skillUp(int id,int skill) {
		if(mPlatformSDk!=null)
			mPlatformSDk.skillUp(id,skill);
	}
	public void sign() {
		if(mPlatformSDk!=null)
			mPlatformSDk.sign();
	}
	public void onPayEvent(string EventId,string buyWay,string money) {
		if(mPlatformSDk!=null)
			mPlatformSDk.onPayEvent(EventId,buyWay,money);
	}
	public void EnterShopEvent(string entryMode) {
		if(mPlatformSDk!=null)
			mPlatformSDk.EnterShopEvent(entryMode);
	}
	public void notMoneyBuy(string buyEventId,int count) {
		if(mPlatformSDk!=null)
			mPlatformSDk.notMoneyBuy(buyEventId,count);
	}
	public void doEvent(string eve) {
		if(mPlatformSDk!=null)
			mPlatformSDk.doEvent(eve);
	}
	public void moreGame() {
		if(mPlatformSDk!=null)
			mPlatformSDk.moreGame();
	}
	/// <summary>
	/// Falls back to true without a backend, so the popup is allowed by default; the value is
	/// logged before returning.
	/// </summary>
	public bool getFirstGiftPopCtl() {
		if(mPlatformSDk!=null) {
			bool ret=mPlatformSDk.getFirstGiftPopCtl();
			Debug.Log("first "+ret);
			return ret;
		}
		return true;
	}
	public bool getFailedGiftPopCtl() {
		if(mPlatformSDk!=null) {
			return mPlatformSDk.getFailedGiftPopCtl();
		}
		return true;
	}
	public bool getWinGiftPopCtl() {
		if(mPlatformSDk!=null) {
			return mPlatformSDk.getWinGiftPopCtl();
		}
		return true;
	}
	public bool getGJPopCtl() {
		if(mPlatformSDk!=null) {
			return mPlatformSDk.getGJPopCtl();
		}
		return true;
	}
	public bool getBuyTips() {
		if(mPlatformSDk!=null) {
			return mPlatformSDk.getBuyTips();
		}
		return true;
	}
	/// <summary>
	/// Defaults to 3 without a backend, which the text builders below treat as price plus label.
	/// </summary>
	public int getBtnTxtCtl() {
		if(mPlatformSDk!=null) {
			return mPlatformSDk.getBtnTxtCtl();
		}
		return 3;
	}
	public void getExchangeItem(string code) {
		if(mPlatformSDk!=null) {
			mPlatformSDk.getExchangeItem(code);
		}
	}
	public void doClickEvent(string evt) {
		if(mPlatformSDk!=null) {
			mPlatformSDk.doClickEvent(evt);
		}
	}
	public void doBuyEvent(string expendGoods,string takeGoods,int expendCount,string buyWay,int result) {
		if(mPlatformSDk!=null) {
			mPlatformSDk.doBuyEvent(expendGoods,takeGoods,expendCount,buyWay,result);
		}
	}
	public void CallPhone(string number) {
		if(mPlatformSDk!=null) {
			mPlatformSDk.CallPhone(number);
		}
	}
	/// <summary>
	/// Cached copies of the SDK switches, with defaults matching the getters' fallbacks; each
	/// accessor below overwrites its field before returning it, so callers get the SDK's value at
	/// that moment.
	/// </summary>
	private int mBtnType=3;
	private bool mShowMoney=true;
	private bool mFirstShowGift=true;
	private bool mFailShowGift=true;
	private bool mWinShowGift=true;
	private bool mShowPopup=true;
	/// <summary>
	/// Takes one snapshot of all switches and logs each value; the win flag is logged twice.
	/// </summary>
	public void InitData() {
		mFirstShowGift=getFirstGiftPopCtl();
		mWinShowGift=getWinGiftPopCtl();
		Debug.Log("win "+mWinShowGift);
		mFailShowGift=getFailedGiftPopCtl();
		mShowMoney=getBuyTips();
		mShowPopup=getGJPopCtl();
		mBtnType=getBtnTxtCtl();
		Debug.Log(mFirstShowGift);
		Debug.Log(mWinShowGift);
		Debug.Log(mFailShowGift);
		Debug.Log(mShowMoney);
		Debug.Log(mShowPopup);
		Debug.Log(mBtnType);
	}
	/// <summary>
	/// Types 1, 2 and any unknown value give the plain label; 3 and 4 put the price in front, e.g.
	/// money 6 with type 3 gives "6" followed by the SDKYuanReLife text.
	/// </summary>
	public string GetReLifeString(float money) {
		mBtnType=getBtnTxtCtl();
		switch(mBtnType) {
		case 1:
			return Localization.Get("SDKReLife");
		case 2:
			return Localization.Get("SDKReLife");
		case 3:
			return money.ToString()+Localization.Get("SDKYuanReLife");
		case 4:
			return money.ToString()+Localization.Get("SDKYuanReLife");
		default:
			return Localization.Get("SDKReLife");
		}
	}
	/// <summary>
	/// Same split as GetReLifeString: 3 and 4 prefix the price to SDKYuanBuy; anything else uses
	/// SDKGetPrivi alone.
	/// </summary>
	public string GetVipString(int money) {
		mBtnType=getBtnTxtCtl();
		switch(mBtnType) {
		case 1:
			return Localization.Get("SDKGetPrivi");
		case 2:
			return Localization.Get("SDKGetPrivi");
		case 3:
			return money.ToString()+Localization.Get("SDKYuanBuy");
		case 4:
			return money.ToString()+Localization.Get("SDKYuanBuy");
		default:
			return Localization.Get("SDKGetPrivi");
		}
	}
	/// <summary>
	/// The price is always shown here; only the suffix key changes, "Yuan" for types 1, 2 and
	/// unknown values, "SDKYuanBuy" for 3 and 4.
	/// </summary>
	public string GetShopDiamString(int money) {
		mBtnType=getBtnTxtCtl();
		switch(mBtnType) {
		case 1:
			return money.ToString()+Localization.Get("Yuan");
		case 2:
			return money.ToString()+Localization.Get("Yuan");
		case 3:
			return money.ToString()+Localization.Get("SDKYuanBuy");
		case 4:
			return money.ToString()+Localization.Get("SDKYuanBuy");
		default:
			return money.ToString()+Localization.Get("Yuan");
		}
	}
	/// <summary>
	/// Type 1 gives Confirm, type 2 and unknown values give SDKNowGet, and 3 and 4 give the price
	/// plus SDKYuanBuy.
	/// </summary>
	public string GetNoShopString(float money) {
		mBtnType=getBtnTxtCtl();
		switch(mBtnType) {
		case 1:
			return Localization.Get("Confirm");
		case 2:
			return Localization.Get("SDKNowGet");
		case 3:
			return money.ToString()+Localization.Get("SDKYuanBuy");
		case 4:
			return money.ToString()+Localization.Get("SDKYuanBuy");
		default:
			return Localization.Get("SDKNowGet");
		}
	}
	public bool ShowMoneyTip() {
		mShowMoney=getBuyTips();
		return mShowMoney;
	}
	public bool FirstShowGift() {
		mFirstShowGift=getFirstGiftPopCtl();
		return mFirstShowGift;
	}
	public bool WinShowGift() {
		mWinShowGift=getWinGiftPopCtl();
		return mWinShowGift;
	}
	public bool FailShowGift() {
		mFailShowGift=getFailedGiftPopCtl();
		return mFailShowGift;
	}
	public bool ShowPopup() {
		mShowPopup=getGJPopCtl();
		return mShowPopup;
	}
	/// <summary>
	/// Splits on '|' into entries, then each entry on ','; only entries with exactly two integer
	/// parts are kept. For example "101,2|102,x|103,5" yields (101,2) and (103,5). An empty string
	/// yields one empty entry that fails the length check, so the list is empty. Duplicate ids stay
	/// as separate items, and a null argument throws from Split.
	/// </summary>
	public List < ExchangeItem > GetExchangeList(string itemString) {
		List < ExchangeItem > itemList=new List < ExchangeItem >();
		string[] exchangeItems=itemString.Split(new char[] {
										 '|'
								 });
		for(int i=0; i<exchangeItems.Length; i++) {
			string[] items=exchangeItems[i].Split(new char[] {
											 ','
									 });
			int id;
			int num;
			if(items.Length==2&&int.TryParse(items[0],out id)&&int.TryParse(items[1],out num)) {
				ExchangeItem item=new ExchangeItem(id,num);
				itemList.Add(item);
			}
		}
		return itemList;
	}
	/// <summary>
	/// Maps five gift product keys to numbered event pairs. Each match fires doEvent, then
	/// onPayEvent with buy way "gift" and the price looked up in SDKHandler.ProductPrice under the
	/// same key. Unknown keys report nothing.
	/// </summary>
	public void DoGiftEvent(string pro,bool suc) {
		if(pro=="gift_zhizun") {
			if(suc) {
				doEvent(FEE_GIFE_1_SUC);
				onPayEvent(FEE_GIFE_1_SUC,"gift",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_GIFE_1_FAIL);
				onPayEvent(FEE_GIFE_1_FAIL,"gift",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="gift_wuling") {
			if(suc) {
				doEvent(FEE_GIFE_2_SUC);
				onPayEvent(FEE_GIFE_2_SUC,"gift",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_GIFE_2_FAIL);
				onPayEvent(FEE_GIFE_2_FAIL,"gift",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="gift_pass") {
			if(suc) {
				doEvent(FEE_GIFE_3_SUC);
				onPayEvent(FEE_GIFE_3_SUC,"gift",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_GIFE_3_FAIL);
				onPayEvent(FEE_GIFE_3_FAIL,"gift",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="gift_super") {
			if(suc) {
				doEvent(FEE_GIFE_4_SUC);
				onPayEvent(FEE_GIFE_4_SUC,"gift",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_GIFE_4_FAIL);
				onPayEvent(FEE_GIFE_4_FAIL,"gift",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="gift_act") {
			if(suc) {
				doEvent(FEE_GIFE_5_SUC);
				onPayEvent(FEE_GIFE_5_SUC,"gift",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_GIFE_5_FAIL);
				onPayEvent(FEE_GIFE_5_FAIL,"gift",SDKHandler.ProductPrice[pro].ToString());
			}
		}
	}
	/// <summary>
	/// Same pattern for the three jewel products, reported with buy way "shop".
	/// </summary>
	public void DoDiamondEvent(string pro,bool suc) {
		if(pro=="jewels_60") {
			if(suc) {
				doEvent(FEE_DIAM1_SUC);
				onPayEvent(FEE_DIAM1_SUC,"shop",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_DIAM1_FAIL);
				onPayEvent(FEE_DIAM1_FAIL,"shop",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="jewels_150") {
			if(suc) {
				doEvent(FEE_DIAM2_SUC);
				onPayEvent(FEE_DIAM2_SUC,"shop",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_DIAM2_FAIL);
				onPayEvent(FEE_DIAM2_FAIL,"shop",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="jewels_300") {
			if(suc) {
				doEvent(FEE_DIAM3_SUC);
				onPayEvent(FEE_DIAM3_SUC,"shop",SDKHandler.ProductPrice[pro].ToString());
			} else {
				doEvent(FEE_DIAM3_FAIL);
				onPayEvent(FEE_DIAM3_FAIL,"shop",SDKHandler.ProductPrice[pro].ToString());
			}
		}
	}
	/// <summary>
	/// Reports only successes, and only through onPayEvent with no doEvent; the id is "vip_" plus
	/// the tier, so gift_vip2 gives "vip_2".
	/// </summary>
	public void DoVipBuyEvent(string pro,bool suc) {
		if(pro=="gift_vip1") {
			if(suc) {
				SDKManager.Instance.onPayEvent(VIP+1,"shop",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="gift_vip2") {
			if(suc) {
				SDKManager.Instance.onPayEvent(VIP+2,"shop",SDKHandler.ProductPrice[pro].ToString());
			}
		} else if(pro=="gift_vip3") {
			if(suc) {
				SDKManager.Instance.onPayEvent(VIP+3,"shop",SDKHandler.ProductPrice[pro].ToString());
			}
		}
	}
	/// <summary>
	/// Job ids map in reverse for 1 to 4 (1 gives 4, 4 gives 1), and 5 keeps 5, so jobid 3 with
	/// success builds "fee_lv_max2_suc". Any other id adds no digit, giving "fee_lv_max_suc" or
	/// "fee_lv_max_fail". The price always comes from the "fulllv" key.
	/// </summary>
	public void DoFullLevelEvent(int jobid,bool suc) {
		string str="fee_lv_max";
		if(jobid==1) {
			str+="4";
		} else if(jobid==2) {
			str+="3";
		} else if(jobid==3) {
			str+="2";
		} else if(jobid==4) {
			str+="1";
		} else if(jobid==5) {
			str+="5";
		}
		if(suc) {
			str+="_suc";
		} else {
			str+="_fail";
		}
		doEvent(str);
		SDKManager.Instance.onPayEvent(str,"hero",SDKHandler.ProductPrice["fulllv"].ToString());
	}
	/// <summary>
	/// Sends only success events, with job ids 1 to 4 mapped in reverse to per4 down to per1; any
	/// other id sends nothing.
	/// </summary>
	public void DoHeroEvent(int jobId) {
		if(jobId==1) {
			doEvent(FEE_PER4_SUC);
		} else if(jobId==2) {
			doEvent(FEE_PER3_SUC);
		} else if(jobId==3) {
			doEvent(FEE_PER2_SUC);
		} else if(jobId==4) {
			doEvent(FEE_PER1_SUC);
		}
	}
	/// <summary>
	/// Appends the level to the "vip_" prefix, so vip 3 sends "vip_3".
	/// </summary>
	public void DoVipUp(int vip) {
		doEvent(VIP+vip);
	}
	/// <summary>
	/// Removing before adding keeps a single registration if the purchase is started again before a
	/// reply arrives.
	/// </summary>
	public void BuyDiamodMoney() {
		Messenger.RemoveListener<string,bool>(800u,reliveDiamondPayRuc);
		Messenger.AddListener<string,bool>(800u,reliveDiamondPayRuc,true);
		SDKManager.Instance.doPay("jewels_300");
	}
	/// <summary>
	/// Replies for other products are ignored and the listener stays in place. A jewels_300 reply
	/// unregisters first, so later replies are not handled. On failure it reports and returns
	/// without granting anything. On success it grants itemNum plus itemPresentNum of the diamond
	/// money item from the item-get table, e.g. 300 and 30 give 330, then shows the tip window and
	/// reports.
	/// </summary>
	private void reliveDiamondPayRuc(string product,bool suc) {
		if(product=="jewels_300") {
			Messenger.RemoveListener<string,bool>(800u,reliveDiamondPayRuc);
			if(!suc) {
				SDKManager.Instance.doEvent(SDKManager.FEE_DIAM3_FAIL);
				SDKManager.Instance.onPayEvent(SDKManager.FEE_DIAM3_FAIL,SDKManager.Instance.PayWay,SDKHandler.ProductPrice[product].ToString());
				return;
			}
			ItemgetTable itemgettableitem=TableManager.GetTableData((int)TableID.ItemgetTableID,CommonMethodMgr.GetMoneyIDFromType(MoneyType.Zuan))as ItemgetTable;
			ItemDataManager.Instance.AddAllItemByID(itemgettableitem.itemID,itemgettableitem.itemNum+itemgettableitem.itemPresentNum);
			CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem,itemgettableitem.itemID,itemgettableitem.itemNum+itemgettableitem.itemPresentNum);
			SDKManager.Instance.doEvent(SDKManager.FEE_DIAM3_SUC);
			SDKManager.Instance.onPayEvent(SDKManager.FEE_DIAM3_SUC,SDKManager.Instance.PayWay,SDKHandler.ProductPrice[product].ToString());
		}
	}
	/// <summary>
	/// The PlayerPrefs flag reads 0 when the key was never set, so the first purchase uses
	/// novice_gold and later ones use gold_30w.
	/// </summary>
	public void BuyGoldMoney() {
		Messenger.RemoveListener<string,bool>(800u,reliveGoldPayRuc);
		Messenger.AddListener<string,bool>(800u,reliveGoldPayRuc,true);
		int novice=PlayerPrefs.GetInt("Main_First_Gold",0);
		if(novice==0) {
			SDKManager.Instance.doPay("novice_gold");
		} else {
			SDKManager.Instance.doPay("gold_30w");
		}
	}
	/// <summary>
	/// Accepts either gold product key. The flag is set only after a success, so a failed novice
	/// purchase leaves the novice offer available next time. The novice product grants a fixed 8888
	/// of the gold item, while gold_30w grants the table's itemNum plus itemPresentNum. Both report
	/// gold events priced by the product that was actually bought.
	/// </summary>
	private void reliveGoldPayRuc(string product,bool suc) {
		if(product=="gold_30w"||product=="novice_gold") {
			Messenger.RemoveListener<string,bool>(800u,reliveGoldPayRuc);
			if(!suc) {
				SDKManager.Instance.doEvent(SDKManager.FEE_GOLD_FAIL);
				SDKManager.Instance.onPayEvent(SDKManager.FEE_GOLD_FAIL,SDKManager.Instance.PayWay,SDKHandler.ProductPrice[product].ToString());
				return;
			}
			PlayerPrefs.SetInt("Main_First_Gold",1);
			if(product=="novice_gold") {
				ItemgetTable itemgettableitem=TableManager.GetTableData((int)TableID.ItemgetTableID,CommonMethodMgr.GetMoneyIDFromType(MoneyType.Gold))as ItemgetTable;
				ItemDataManager.Instance.AddAllItemByID(itemgettableitem.itemID,8888);
				CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem,itemgettableitem.itemID,8888);
			} else {
				ItemgetTable itemgettableitem=TableManager.GetTableData((int)TableID.ItemgetTableID,CommonMethodMgr.GetMoneyIDFromType(MoneyType.Gold))as ItemgetTable;
				ItemDataManager.Instance.AddAllItemByID(itemgettableitem.itemID,itemgettableitem.itemNum+itemgettableitem.itemPresentNum);
				CommonMethodMgr.CreateItemTipsWindow(TipsType.GetNewItem,itemgettableitem.itemID,itemgettableitem.itemNum+itemgettableitem.itemPresentNum);
			}
			SDKManager.Instance.doEvent(SDKManager.FEE_GOLD_SUC);
			SDKManager.Instance.onPayEvent(SDKManager.FEE_GOLD_SUC,SDKManager.Instance.PayWay,SDKHandler.ProductPrice[product]
										   .ToString());
		}
	}
	/// <summary>
	/// Walks role ids 1 to 5 and sends only heroes whose attribute 4 equals 1, taking the level
	/// from attribute 3. The four skill levels come from the skill ids in that role's skill-table
	/// row.
	/// </summary>
	public void InitHeroDate() {
		for(int i=1; i<=5; i++) {
			Hero hero=Player.Instance.GetSpecificHero(i);
			if(hero.CharacterAttribute.GetValue(4)==1) {
				int Level=hero.CharacterAttribute.GetValue(3);
				TableDataDict t=TableManager.GetTable((int)TableID.RoleskillTableID);
				RoleskillTable rt=(RoleskillTable)t.GetValue(i);
				int skill1=SkillControl.Instance.GetSkillById(rt.roleSkillID[0]).SkillLevel;
				int skill2=SkillControl.Instance.GetSkillById(rt.roleSkillID[1]).SkillLevel;
				int skill3=SkillControl.Instance.GetSkillById(rt.roleSkillID[2]).SkillLevel;
				int skill4=SkillControl.Instance.GetSkillById(rt.roleSkillID[3]).SkillLevel;
				int wj=0;
				int wq=0;
				int Head=0;
				int Belt=0;
				int Body=0;
				int Shoe=0;
				List < Equipment > list=ItemDataManager.Instance.GetCharacterEquipsFromProfession(i);
				// Part 6 supplies both a power-up and a refine level, and parts 1 to 4 supply
				// power-up levels. Parts that are absent stay 0, and a later piece with the same
				// part id overwrites an earlier one.
				for(int j=0; j<list.Count; j++) {
					if(list[j].PartID==6) {
						wj=list[j].PowerUpLevel;
						wq=list[j].RefineLevel;
					} else if(list[j].PartID==1) {
						Head=list[j].PowerUpLevel;
					} else if(list[j].PartID==3) {
						Shoe=list[j].PowerUpLevel;
					} else if(list[j].PartID==2) {
						Body=list[j].PowerUpLevel;
					} else if(list[j].PartID==4) {
						Belt=list[j].PowerUpLevel;
					}
				}
				setHeroData(i,Level,skill1,skill2,skill3,skill4,wq,wj,Head,Shoe,Body,Belt);
			}
		}
		// Runs once after the loop, so every hero is sent before the save.
		SaveHerosData();
		//set coin diamon stone ticket
		int Diamond=ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Zuan);
		int Coin=ItemDataManager.Instance.GetPlayerMoneyNum(MoneyType.Gold);
		int vip=Player.Instance.VipLevel;
		// Either item may be missing; a null lookup leaves its count at 0.
		CommonItem ticketitem=ItemDataManager.Instance.GetItemFromID(1041510);
		CommonItem stoneitem=ItemDataManager.Instance.GetItemFromID(1043610);
		int stone=0;
		if(stoneitem!=null)
			stone=stoneitem.ItemCount;
		int ticket=0;
		if(ticketitem!=null)
			ticket=ticketitem.ItemCount;
		setUserData(Diamond,Coin,vip,stone,ticket);
	}
	/// <summary>
	/// Fills up to three slots from the battle lineup in order; extra heroes are ignored and empty
	/// slots stay 0. The slot test compares against 0, so a RoleID of 0 leaves its slot open for
	/// the next hero.
	/// </summary>
	public void StartLevelEvent(string level,int type) {
		int hero1=0;
		int hero2=0;
		int hero3=0;
		for(int i=0; i<Player.Instance.BattleSequenceHero.Count; i++) {
			Hero tmp=Player.Instance.BattleSequenceHero[i];
			if(hero1==0) {
				hero1=tmp.RoleID;
			} else if(hero2==0) {
				hero2=tmp.RoleID;
			} else if(hero3==0) {
				hero3=tmp.RoleID;
			} else {
			}
		}
		startLevel(level,type,hero1,hero2,hero3);
	}
	/// <summary>
	/// Placeid 2 gives "cloths_2_buy".
	/// </summary>
	public void BuyClothsEvent(int placeid) {
		string str=CLOTHS+placeid+"_buy";
		doEvent(str);
	}
	/// <summary>
	/// Placeid 7 gives "prop_7".
	/// </summary>
	public void BuyPropEvent(int placeid) {
		string str=PROP+placeid;
		doEvent(str);
	}
	/// <summary>
	/// The result defaults to 1, and the take side is always the current contents of Takes.
	/// </summary>
	public void BuyEventDic(string expend,int expendNum,string buyWay,int result=1) {
		doBuyEvent(expend,DicToJson(SDKManager.Takes),expendNum,buyWay,result);
	}
	/// <summary>
	/// Writes each pair as {"takeGoods"="key","takeCount"=n} followed by a comma, then replaces
	/// ",]" with "]" to drop the trailing comma. Entries {a:2,b:1} give
	/// [{"takeGoods"="a","takeCount"=2},{"takeGoods"="b","takeCount"=1}], and an empty dictionary
	/// gives "[]". Entries appear in the dictionary's enumeration order.
	/// </summary>
	private string DicToJson(Dictionary<string,int> dic) {
		StringBuilder sb=new StringBuilder();
		sb.Append("[");
		foreach(KeyValuePair < string,int > t in dic) {
			sb.Append("{\"takeGoods\"=\"").Append(t.Key).Append("\",\"takeCount\"=").Append(t.Value).Append("},");
		}
		sb.Append("]");
		sb.Replace(",]","]");
		return sb.ToString();
	}
}
