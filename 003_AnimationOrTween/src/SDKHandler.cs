/*
 * A persistent MonoBehaviour that starts Umeng analytics with a fixed channel, fills a static
 * product-to-price table, and receives purchase and exchange results by method name. Each result
 * is rebroadcast through Messenger. Successful purchases of priced products are reported as
 * revenue through SDKManager.umengPay first.
 */
using UnityEngine;
using System.Collections.Generic;
public class SDKHandler : MonoBehaviour
{
	public static string AppKey = "YOUR_UMENG_APP_KEY";
	private static string TAG = "SDK Callback ";

	public static Dictionary<string, float> ProductPrice = new Dictionary<string, float>();

	void Awake()
	{
		// Keeps this callback receiver alive across scene loads.
		DontDestroyOnLoad(gameObject);
		Umeng.Analytics.SetLogEnabled(false);
		Umeng.Analytics.StartWithAppKeyAndChannelId(AppKey, "qihu360");
		Debug.Log("Channel: " + Umeng.Analytics.ChannelId);

		initProductPrice();
	}

	void initProductPrice()
	{
		// The table is static and outlives instances, so clearing it drops stale entries on a
		// repeated Awake.
		ProductPrice.Clear();
		ProductPrice[AndroidSDK.PAY_JEWELS_60] = 6f;
		ProductPrice[AndroidSDK.PAY_JEWELS_150] = 15f;
		ProductPrice[AndroidSDK.PAY_JEWELS_300] = 29f;
		ProductPrice[AndroidSDK.RELIVE] = 4f;
		ProductPrice[AndroidSDK.POWER] = 6f;
		ProductPrice[AndroidSDK.GOLD_30W] = 29f;
		ProductPrice[AndroidSDK.GIFT_VIP1] = 10f;
		ProductPrice[AndroidSDK.GIFT_VIP2] = 20f;
		ProductPrice[AndroidSDK.GIFT_VIP3] = 29f;
		ProductPrice[AndroidSDK.FULL_LV] = 29f;
		ProductPrice[AndroidSDK.GIFT_WULING] = 10f;
		ProductPrice[AndroidSDK.GIFT_ZHIZUN] = 15f;
		ProductPrice[AndroidSDK.GIFT_SUPER] = 29f;
		ProductPrice[AndroidSDK.GIFT_ACT] = 29f;
		ProductPrice[AndroidSDK.GIFT_PASS] = 20f;
		ProductPrice[AndroidSDK.FIRST_GOLD] = 0.1f;
		ProductPrice[AndroidSDK.FIRST_RELIFE] = 0.1f;
	}

	//SDK回调
	public void BuySucCallBack(string product)
	{
		Debug.Log(TAG + product);
		if (ProductPrice.ContainsKey(product))
		{
			// Unpriced ids skip the revenue report but are still broadcast below.
			Singleton<SDKManager>.Instance.umengPay(ProductPrice[product]);
		}
		Messenger.Broadcast<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, product, true);
	}
	
	public void BuyFailCallBack(string product)
	{
		Debug.Log(TAG + " Fail " + product);
		// Failure reuses the success message id with false, so listeners must check the bool.
		Messenger.Broadcast<string, bool>((uint)MessageID.MSG_PAY_RESULT_SUC, product, false);
	}
	
	public void GetExchangeCallBack(string items)
	{	
		Debug.Log(TAG + " exchange " + items);
		Messenger.Broadcast<string>((uint)MessageID.MSG_GET_EXCHANGE_BACK, items);
	}

}
