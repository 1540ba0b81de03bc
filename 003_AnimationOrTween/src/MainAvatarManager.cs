/*
 * Singleton that builds and scrolls the row of hero models on the main city screen. Init creates a
 * persistent parent object and one avatar for each hero id from 1 to 5, spaced HERO_SPAN apart
 * along negative x, then shows the player's saved hero. Showing a hero moves the parent so that
 * hero sits at FIRST_X. ShowHero does this at once; the arrow methods animate it through
 * MainAvatarMoveAnim, whose end callback sets curHeroId. mPosition maps slot index to hero id and
 * drives the arrows, the move targets and the lookups, while MainWindowManager receives every UI
 * change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 描述：主城模型管理器
/// </summary>
public class MainAvatarManager : Singleton<MainAvatarManager>
{
	/************************************************************************/
	/* 初始化                                                                     */
	/************************************************************************/
	#region Init

	// 英雄间距
	private const float HERO_SPAN	= 8f;
	// 第一个英雄X坐标
	private const float FIRST_X		= -4.39f;
	
	// 主城模型父对象
	GameObject mMainCityAvatar;
	/// <summary>
	/// Component on the parent object that performs the animated slide by moving the whole row.
	/// </summary>
	MainAvatarMoveAnim mAvatarMoveAnim;

	private int curHeroId;
	/// <summary>
	/// mHeros and mAvatars are keyed by hero id, and mPosition lists the ids in slot order. Init
	/// fills all three for ids 1 to 5.
	/// </summary>
	private Dictionary<int, Hero> mHeros = new Dictionary<int, Hero>();
	private Dictionary<int, Avatar> mAvatars = new Dictionary<int, Avatar>();
	private List<int> mPosition = new List<int>();

    /// <summary>
    /// Written by AutoSelectUnActivedHero; it is 0 when every checked job is active.
    /// </summary>
    public int mNotActiveJobID;

	public int CurHeroID { get { return curHeroId; } }

	#endregion

	/************************************************************************/
	/* 实现方法                                                             */
	/************************************************************************/
	#region Logic

	//初始化主界面显示
	public void Init()
	{
		// Clearing first lets Init rebuild everything from the current Player heroes.
		mHeros.Clear();
		mAvatars.Clear();
		mPosition.Clear();

		Messenger.RemoveListener<int>(140001, onBuyNewHero);
		Messenger.AddListener<int>(140001, onBuyNewHero, true, 8);

		// Remove-then-add leaves a single ShowFightUp registration for message 502 across repeated
		// Init calls.
		Messenger.RemoveListener<int,int>(502u, Singleton<BattleManager>.Instance.ShowFightUp);
		Messenger.AddListener<int,int>(502u, Singleton<BattleManager>.Instance.ShowFightUp, true, 8);

		mMainCityAvatar = new GameObject("MainCityAvatar");
		mAvatarMoveAnim = mMainCityAvatar.AddComponent<MainAvatarMoveAnim>();
		mMainCityAvatar.transform.position = new Vector3(FIRST_X, 0, 38);
		UnityEngine.Object.DontDestroyOnLoad(mMainCityAvatar);

		
		for (int i = 1; i <= 5; i++)
		{
			Hero h = Player.Instance.GetSpecificHero(i);
			mHeros[i] = h;
			// The avatar is created before its id is added, so the index passed equals its slot:
			// hero 1 takes slot 0 at local x 0, and hero 3 takes slot 2 at -16.
			mAvatars[i] = CreateAvatar(h, mPosition.Count);
			mPosition.Add(i);
		}


		int id = Player.Instance.MainCityAvatarID;
		ShowHero(id);
	}
	
	//创建Avatar实例
	public Avatar CreateAvatar(Hero hero, int index)
	{
		GameObject avatarObj = Avatar.Create(hero);
		if (avatarObj != null)
		{
			avatarObj.transform.parent = mMainCityAvatar.transform;
			Vector3 pos = new Vector3(-HERO_SPAN * index, 0, 0);
			avatarObj.transform.localPosition = pos;
			avatarObj.SetActive(true);

			// Avatars after the new slot are moved to match their slots. During Init the index
			// equals mPosition.Count, so this loop does not run.
			if (index < mPosition.Count - 1)
			{
				for (int i = index + 1; i < mPosition.Count; i++)
				{
					GameObject go = mAvatars[mPosition[i]].gameObject;
					go.transform.localPosition = new Vector3(-HERO_SPAN * i, 0, 0);
				}
			}
			
			Avatar a = avatarObj.GetComponent<Avatar>();
			Vector3 boxOffset = new Vector3(0, 1, 0);
			Vector3 boxSize = new Vector3(1.5f, 2f, 1f);
			// Job 2 gets a taller click box: 3 high, centered at 1.5, instead of 2 high at 1.
			if (hero.JobID == 2)
			{
				boxOffset = new Vector3(0, 1.5f, 0);
				boxSize = new Vector3(1.5f, 3f, 1f);
			}
			a.SetBoxSize(boxOffset, boxSize);
			// Main city models hide their weapon; HideWeapons repeats this for all five.
			a.HidePart(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon]);
			a.SetMainCity();
			
			return a;
		}
		return null;
	}
	
	//显示英雄Avatar
	public void ShowHero(int id)
	{
		curHeroId = id;
		// Hero 3 in slot 2 puts the parent at -4.39 + 16 = 11.61, so that avatar's world x is
		// FIRST_X. An id not in the list gives index -1.
		int index = mPosition.IndexOf(id);
		Vector3 pos = mMainCityAvatar.transform.position;
		mMainCityAvatar.transform.position = new Vector3(FIRST_X + HERO_SPAN * index, pos.y, pos.z);

		ChangeLevelName(id);
		ChangeArrowState(id);
		Singleton<MainWindowManager>.Instance.ShowBuyCharacterButton(id);
	}

	//显示英雄Avatar动画
	private void ShowHeroByAnimRight()
	{
		// The target is the next slot to the right; ShowRightHero only calls this when such a slot
		// exists.
		int index = mPosition.IndexOf(curHeroId) + 1;
		float targetX = FIRST_X + HERO_SPAN * index;
		// The id is passed as callback data, and curHeroId changes only in ShowAnimEnd, so it
		// still names the old hero during the slide.
		mAvatarMoveAnim.StartMove(targetX, ShowAnimEnd, mPosition[index]);
	}

	//显示英雄Avatar动画
	private void ShowHeroByAnimLeft()
	{
		int index = mPosition.IndexOf(curHeroId) - 1;
		float targetX = FIRST_X + HERO_SPAN * index;
		mAvatarMoveAnim.StartMove(targetX, ShowAnimEnd, mPosition[index]);
	}

	//显示结束回调
	private void ShowAnimEnd(object data)
	{
		int id = (int)data;
		curHeroId = id;
		//显示等级名字
		Singleton<MainWindowManager>.Instance.ShowHeroName(true);
		ChangeLevelName(id);
		ChangeArrowState(id);
		Singleton<MainWindowManager>.Instance.ShowBuyCharacterButton(id);
		//显示开战按钮
		Singleton<MainWindowManager>.Instance.SetGotoBattleState(true);
	}
	
	//改变头像上的名字和等级
	private void ChangeLevelName(int id)
	{
		// Precondition: id must be one that Init added, from 1 to 5.
		Hero hero = mHeros[id];
		if (hero != null)
		{
			int level = hero.CharacterAttribute.GetValue(3);
			string name = hero.CharacterAttribute.CharacterName;
			Vector3 pos;
			// Hero 2's label sits higher, at 227 instead of 167.
			if (id == 2)
			{
				pos = new Vector3(0, 227, 0);
			}
			else
			{
				pos = new Vector3(0, 167, 0);
			}

			Singleton<MainWindowManager>.Instance.ChangeHeroNameLevel(level, name, pos);
		}
	}
	
	//改变箭头状态
	private void ChangeArrowState(int id)
	{
		int index = mPosition.IndexOf(id);
		// The first slot hides the left arrow and the last slot hides the right arrow; with a
		// single hero both are hidden.
		if (index == 0)
		{
			Singleton<MainWindowManager>.Instance.ShowLeftArrow(false);
		}
		else
		{
			Singleton<MainWindowManager>.Instance.ShowLeftArrow(true);
		}
		
		if (index == mPosition.Count - 1)
		{
			Singleton<MainWindowManager>.Instance.ShowRightArrow(false);
		}
		else
		{
			Singleton<MainWindowManager>.Instance.ShowRightArrow(true);
		}
	}

	//得到当前游戏对象
	public GameObject GetCurGameObject()
	{
		// Requires curHeroId to be a key that Init added.
		return mAvatars[curHeroId].gameObject;
	}

    //监听了购买新角色事件
    void onBuyNewHero(int id)
    {
		ShowHero(id);
    }
	
	//滑动右按钮
	public void ShowRightHero()
	{
		int index = mPosition.IndexOf(curHeroId);
		// Name, arrows, buy panel and battle button are hidden for the slide; ShowAnimEnd restores
		// the name, the arrows, the buy button and the battle state.
		if (index < mPosition.Count - 1)
		{
			//隐藏等级名字
			Singleton<MainWindowManager>.Instance.ShowHeroName(false);
			//隐藏箭头
			Singleton<MainWindowManager>.Instance.ShowLeftArrow(false);
			Singleton<MainWindowManager>.Instance.ShowRightArrow(false);
			//隐藏购买框
			Singleton<MainWindowManager>.Instance.HideBuyPanel();
			//隐藏开战按钮
			Singleton<MainWindowManager>.Instance.SetGotoBattleState(false);
			
			ShowHeroByAnimRight();
		}
	}

	//刷新label(等级人物名字)
	public void RefreshLabel()
	{
		// Same label update as ChangeLevelName, applied to the current hero.
		Hero hero = mHeros[curHeroId];
		if (hero != null)
		{
			int level = hero.CharacterAttribute.GetValue(3);
			string name = hero.CharacterAttribute.CharacterName;
			Vector3 pos;
			if (curHeroId == 2)
			{
				pos = new Vector3(0, 227, 0);
			}
			else
			{
				pos = new Vector3(0, 167, 0);
			}
			
			Singleton<MainWindowManager>.Instance.ChangeHeroNameLevel(level, name, pos);
		}
	}
	
	//滑动左按钮
	public void ShowLeftHero()
	{
		int index = mPosition.IndexOf(curHeroId);
		if (index > 0)
		{
			//隐藏等级名字
			Singleton<MainWindowManager>.Instance.ShowHeroName(false);
			//隐藏箭头
			Singleton<MainWindowManager>.Instance.ShowLeftArrow(false);
			Singleton<MainWindowManager>.Instance.ShowRightArrow(false);
			//隐藏购买框
			Singleton<MainWindowManager>.Instance.HideBuyPanel();
			//隐藏开战按钮
			Singleton<MainWindowManager>.Instance.SetGotoBattleState(false);
			
			ShowHeroByAnimLeft();
		}
	}

	//刷新箭头状态
	public void InitArrowState()
	{
		ChangeArrowState(curHeroId);
	}

	//刷新等级姓名
	public void InitLevelName()
	{
		ChangeLevelName(curHeroId);  
	}

	//设置主界面模型的显示与隐藏
    public void ShowMainAvatar(bool enable)
    {
        if (mMainCityAvatar != null)
        {
            mMainCityAvatar.gameObject.SetActive(enable);
        }
    }

	//播放模型动画
	public void PlayAvateAnim()
	{
		mAvatars[curHeroId].PlayMainCityAnim(curHeroId);
	}

	//旋转模型
	public void RotateMainAvatar(float movex)
	{
		GameObject obj = GetCurGameObject();
		// The drag amount is divided by 7 and applied as degrees, so a movex of 70 turns the model
		// 10 degrees.
		obj.transform.Rotate(Vector3.down, movex / 7);
	}

	//点击模型
	public void ClickMainAvator()
	{
		mAvatarMoveAnim.ClickAvator();
	}

	//得到技能声音Id
	
	public int GetAnimSoundPre(int id)
	{
		// Ids outside 1 to 5 fall back to the same value as id 5.
		switch (id)
		{
		case 1:
			return 200050;
		case 2:
			return 200060;
		case 3:
			return 200070;
		case 4:
			return 200090;
		case 5:
			return 200080;
		}
		return 200080;
	}


	// 新手引导自动选择未激活的职业
	public void AutoSelectUnActivedHero()
	{
		// Jobs are checked in the order 1, 2, 4, 3; job 5 is never selected here.
		int[] jobArray = new int[]{1, 2, 4, 3}; // 武将-->法师-->飞升-->枪兵
		
		// The stored job is reset to 0 first, so it stays 0 if every checked job is active.
		Singleton<MainAvatarManager>.Instance.SetUnActiveJobID(0);
		for (int i = 0; i < 4; i++)
		{
			Hero jobHero = Player.Instance.GetSpecificHero(jobArray[i]);
			// A job counts as inactive when attribute value 4 is not 1. The first such job is
			// shown and stored, and the loop stops.
			if(jobHero.CharacterAttribute.GetValue(4) != 1)
			{
				Singleton<MainAvatarManager>.Instance.ShowHero(jobArray[i]);
				Singleton<MainAvatarManager>.Instance.SetUnActiveJobID(jobArray[i]);
				break;
			}
		}
	}

	// 设置未激活的职业
	public void SetUnActiveJobID(int jobid)
	{
		mNotActiveJobID = jobid;
	}

	// 获取未激活的职业
	public int GetUnActiveJobID()
	{
		return mNotActiveJobID;
	}

	public void HideWeapons() {
		for (int i = 1; i <= 5; i++) {
			// The key check allows this call before Init has filled the avatars.
			if(mAvatars.ContainsKey(i))
			{
				mAvatars[i].HidePart(Equipment.EQUIP_PART_NAME[EquipmentPart.Weapon]);
			}
		}
	}

	#endregion
}
