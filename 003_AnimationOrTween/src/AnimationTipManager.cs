/*
 * Keeps one reusable Attribute tip object for each of the three stats (HP, GJ, FY). All three come
 * from the same resource and are parented under the common panel. Each CreateTip method does
 * nothing while its own busy flag is set or while the hero's shape-change skill is running.
 * Otherwise it sets the flag, initialises the tip with value/10, schedules PlayAttribute, and
 * clears the flag 1.5 s later. Push hides a finished tip. Pop reuses the last entry of
 * AnimationTipList or builds a new hidden instance.
 */
using UnityEngine;
using System;
public class AnimationTipManager :Singleton<AnimationTipManager>
{
	public GameObject AttrHPGame;
	public GameObject AttrGJGame;
	public GameObject AttrFYGame;
	/// <summary>
	/// Pop takes the last entry from this list whenever it is non-empty.
	/// </summary>
	public BetterList<GameObject> AnimationTipList = new BetterList<GameObject>();
	/// <summary>
	/// Each busy flag is true from a successful CreateTip call until its 1.5 s timer clears it.
	/// While it is set, calls for that stat are ignored, so each stat shows at most one tip every
	/// 1.5 s.
	/// </summary>
	public bool AttrTimeHPState;
	public bool AttrTimeGJState;
	public bool AttrTimeFYState;
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		AttrHPGame = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
		AttrGJGame = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
		AttrFYGame = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
		// Local scale and position are not set here because PlayAttribute resets both to one and
		// zero each time the tip is shown.
		AttrHPGame.transform.parent = WindowManager.Instance.CommonPannel.transform;
		AttrGJGame.transform.parent = WindowManager.Instance.CommonPannel.transform;
		AttrFYGame.transform.parent = WindowManager.Instance.CommonPannel.transform;
		AttrHPGame.SetActive(false);
		AttrGJGame.SetActive(false);
		AttrFYGame.SetActive(false);
	}
	/// <summary>
	/// 隐藏物体
	/// </summary>
	public void Push(GameObject game)
	{
		game.SetActive (false);
	}
	/// <summary>
	/// 弹出物体
	/// </summary>
	public GameObject Pop()
	{
		GameObject game = null;
		if (AnimationTipList.size > 0)
			game = AnimationTipList.Pop ();
		else 
		{
			game = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
			game.transform.localScale = Vector3.one;
			game.transform.localPosition = Vector3.zero;
			// Scale and position are set before parenting here. PlayAttribute sets them again when
			// the tip is shown, so these values do not decide where it appears.
			game.transform.parent = WindowManager.Instance.CommonPannel.transform;
			game.SetActive(false);
			
		}
		return game;
	}
	/// <summary>
	/// 显示 hp
	/// </summary>
	public void CreateTipHp(int value)
	{
		if (AttrTimeHPState || Player.Instance.CurHero.ISShapeChangeUseSkill)
		return;
		// The tip is rebuilt on demand, so CreateTipHp also works when Init was never called or
		// the object was destroyed.
		if (AttrHPGame == null)
		{
			AttrHPGame = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
			AttrHPGame.transform.localScale = Vector3.one;
			AttrHPGame.transform.localPosition = Vector3.zero;
			AttrHPGame.transform.parent = WindowManager.Instance.CommonPannel.transform;
			AttrHPGame.SetActive(false);
		}
		if(AttrHPGame != null)
		{
			AttrTimeHPState = true;
			AnimationTip tip = AttrHPGame.GetComponent<AnimationTip>();
			// value/10 is integer division, so 1234 becomes 123. PlayAttribute later subtracts
			// this from the player's HP total divided by 10.
			tip.Init(value/10,AnimationType.AttributeHP);
			// The delays differ by stat: HP after 0 s, GJ after 0.5 s, FY after 1 s. Tips fired
			// together therefore appear one after another.
			TimerManager.StartTimer(tip.PlayAttribute,0f);
			TimerManager.StartTimer(delegate() {
				AttrTimeHPState = false;
			},1.5f);
		}
	}
	/// <summary>
	/// 显示 gj
	/// </summary>
	public void CreateTipGJ(int value)
	{
		if (AttrTimeGJState || Player.Instance.CurHero.ISShapeChangeUseSkill)
		return;
		if (AttrGJGame == null)
		{
			AttrGJGame = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
			AttrGJGame.transform.localScale = Vector3.one;
			AttrGJGame.transform.localPosition = Vector3.zero;
			AttrGJGame.transform.parent = WindowManager.Instance.CommonPannel.transform;
			AttrGJGame.SetActive(false);
		}
		if(AttrGJGame != null)
		{
			AttrTimeGJState = true;
			AnimationTip tip = AttrGJGame.GetComponent<AnimationTip>();
			tip.Init(value/10,AnimationType.AttributeGJ);
			TimerManager.StartTimer(tip.PlayAttribute,0.5f);
			TimerManager.StartTimer(delegate() {
				AttrTimeGJState = false;
			},1.5f);
		}
	}
	public void CreateTipFY(int value)
	{
		if (AttrTimeFYState || Player.Instance.CurHero.ISShapeChangeUseSkill)
		return;
		if (AttrFYGame == null)
		{
			AttrFYGame = GameObject.Instantiate(Resources.Load("UI/Tips/Attribute")) as GameObject;
			AttrFYGame.transform.localScale = Vector3.one;
			AttrFYGame.transform.localPosition = Vector3.zero;
			AttrFYGame.transform.parent = WindowManager.Instance.CommonPannel.transform;
			AttrFYGame.SetActive(false);
		}
		if(AttrFYGame != null)
		{
			AttrTimeFYState = true;
			AnimationTip tip = AttrFYGame.GetComponent<AnimationTip>();
			tip.Init(value/10,AnimationType.AttributeFY);
			TimerManager.StartTimer(tip.PlayAttribute,1f);
			TimerManager.StartTimer(delegate() {
				AttrTimeFYState = false;
			},1.5f);
		}
	}
}
