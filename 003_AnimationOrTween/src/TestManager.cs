/*
 * Static test switches stored in PlayerPrefs as 1 or 0. Each property reads and writes its own
 * key. When a key is unset, guide reads as on and the others read as off. Reset clears all
 * PlayerPrefs, rewrites the language and restores three flags read beforehand; Init writes the
 * default values.
 */
using UnityEngine;

public class TestManager {

	// 是否跳转入口
	public static bool IS_TEST = false;

	// 新手引导
	public static bool IsGuide
	{
		set
		{
			PlayerPrefs.SetInt("IsGuide", value ? 1 : 0);
		}

		get
		{
			return PlayerPrefs.GetInt("IsGuide", 1) == 1;
		}
	}

	// 打开关卡
	public static bool IsOpenLevel
	{
		set
		{
			PlayerPrefs.SetInt("IsOpenLevel", value ? 1 : 0);
		}

		get
		{
			return PlayerPrefs.GetInt("IsOpenLevel", 0) == 1;
		}
	}

	// 打开第零关
	public static bool IsOpenZero
	{
		set
		{
			PlayerPrefs.SetInt("IsOpenZero", value ? 1 : 0);
			// Turning this flag on marks level zero as unfinished, and turning it off marks it
			// finished.
			Singleton<NewGuideManager>.Instance.IsLevel_Zero_Finish = !value;
		}

		get
		{
			return PlayerPrefs.GetInt("IsOpenZero", 0) == 1;
		}
	}

	// 免付费支付
	public static bool FreePay
	{
		set
		{
			PlayerPrefs.SetInt("FreePay", value ? 1 : 0);
		}
		
		get
		{
			return PlayerPrefs.GetInt("FreePay", 0) == 1;
		}
	}

	// 重置数据
	public static void Reset()
	{
		// 测试配置数据
		bool guide = IsGuide;
		bool open = IsOpenLevel;
		bool zero = IsOpenZero;

		// 重置数据
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("Language", "Chinese");

		// 恢复配置
		IsGuide = guide;
		IsOpenLevel = open;
		IsOpenZero = zero;
	}

	// 默认数据
	public static void Init()
	{
		IsGuide = true;
		IsOpenLevel = false;
		IsOpenZero = false;
		FreePay = true;
	}

	public TestManager() {}
}
