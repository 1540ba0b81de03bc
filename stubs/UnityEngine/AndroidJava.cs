// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: the game's Java side. Calls answer their plain default, except
// the channel's settings, answered as SDKManager answers them without a platform SDK (the gift bag and not-enough-coins
// pop-ups on, price tips on, button texts of type 3); billing answers unpaid and the gift-code server refuses, each by a
// message to the SDKHandler object at the next frame; login gets no answer.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Set only by tests: billing then answers paid (BuySucCallBack). Default: unpaid (BuyFailCallBack).
		public static bool TestBillingAnswersPaid;

		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args)
		{
			string arg = args.Length > 0 ? args[0] as string : null;
			if (methodName == "DoPay" || methodName == "WeiChatPay")
				AnswerLater(TestBillingAnswersPaid ? "BuySucCallBack" : "BuyFailCallBack", arg);
			else if (methodName == "GetExchangeProp")
				AnswerLater("GetExchangeCallBack", "");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "getFirstGiftPopCtl": case "getFailedGiftPopCtl": case "getWinGiftPopCtl": case "getGJPopCtl": case "getBuyTips":
					return (T)(object)true;
				case "getBtnTxtCtl":
					return (T)(object)3;
			}
			return Default<T>();
		}
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => Default<T>();
		public T GetStatic<T>(string fieldName) => Default<T>();
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		public void Dispose() { }

		static T Default<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T);

		// As UnitySendMessage: delivered to the object holding SDKHandler during the next frame.
		static void AnswerLater(string method, string arg) => Engine.Post(() =>
		{
			Type handler = JsonAssets.FindType("SDKHandler");
			Object target = handler == null ? null : Object.FindObjectOfType(handler);
			if (target is Component c) c.SendMessage(method, arg ?? "");
		});
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public struct jvalue
	{
		public IntPtr l;
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => IntPtr.Zero;
		public static jvalue[] CreateJNIArgArray(object[] args) => new jvalue[args.Length];
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => IntPtr.Zero;
	}
}
