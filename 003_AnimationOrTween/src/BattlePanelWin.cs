/*
 * Runs the victory screen. Awake creates a background effect on WinBg and one star effect per star
 * sprite. Open reveals the earned stars on timers, lays out the drop awards in a row, schedules a
 * guide broadcast, plays the win music and starts the background effect. Ok moves on to the reward
 * panel. The count button stops the background effect and opens the damage count panel, passing
 * this panel so the effect can be restarted through StartEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePanelWin : MonoBehaviour {

	public GameObject OkBtn;

	public GameObject CountBtn;

	public List<BattleWinAward> WinAwards;

	public List<UISprite> showStars;

	public BattleHurtCount HurtCount;

    public GameObject WinBg;

    Effect bgEffect;
    List<Effect> starEffects=new List<Effect>();

    /// <summary>
    /// x position of the first award; each later award is placed after the previous one's width
    /// plus 40.
    /// </summary>
    float startPosX = -146f;




	void Awake(){
		UIEventListener.Get (OkBtn).onClick = ExitBattle;
		UIEventListener.Get (CountBtn).onClick=GoHurtCount;

        bgEffect = Effect.CreateEffect(8026014, Vector3.zero, Vector3.one, Vector3.zero, WinBg,true,true,0f,null);

        starEffects.Clear();
        int ResourceId = 8026015;
        for (int i = 0; i < showStars.Count; i++)
        {
            Effect effect = Effect.CreateEffect(ResourceId, Vector3.zero, CommonMethodMgr.UIScaleFit, Vector3.zero, showStars[i].gameObject, true, true, 0f, null);
            starEffects.Add(effect);
        }
	}

	void ExitBattle(GameObject go){
		AudioManager.PlaySound (AudioEnum.Button, transform, 1f);
		BattleManager.Instance.ShowRewardPanel ();

        Player.Instance.IsAutoFight = false;
        Player.Instance.CloseAutoFight();
	}

	void GoHurtCount(GameObject go){
		AudioManager.PlaySound (AudioEnum.Button, transform, 1f);
        StopEffect();
		HurtCount.Open (this);
        SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_DPS);
	}




	public void Open(){
		gameObject.SetActive (true);
	
		setStarView ();
		setAwardView ();
        checkGuide();
        AudioManager.PlayMusic(AudioEnum.Settle_Win, false);

        bgEffect.Play();

	}

	public void Hide(){
		gameObject.SetActive (false);
        if (bgEffect != null)
        {
            bgEffect.Stop();
        }
	}

    public void StartEffect()
    {
        bgEffect.Play();
    }

    public void StopEffect()
    {
        bgEffect.Stop();
    }

	void setStarView(){
		int starNum = BattleManager.Instance.GetStars ();

		for (int i=0; i<showStars.Count; i++) {
			showStars[i].gameObject.SetActive(false);
		}

		// Star i appears 0.2 seconds after star i-1, and only the first three are scheduled. With
		// 2 stars, stars one and two show at 0.2 and 0.4 seconds and the third stays hidden.
		for (int i=0; i<showStars.Count; i++) {
			if(i<starNum){ 
				if(i==0){
					TimerManager.StopTimer(startShowStar1);
					TimerManager.StartTimer(startShowStar1,0.2f);
				}else if(i==1){
					TimerManager.StopTimer(startShowStar2);
					TimerManager.StartTimer(startShowStar2,0.4f);
				}else if(i==2){
					TimerManager.StopTimer(startShowStar3);
					TimerManager.StartTimer(startShowStar3,0.6f);
				}
			}
		}

	}

    void checkGuide()
    {
        Singleton<NewGuideManager>.Instance.Check(11, 0f, 1);
        int starNum = BattleManager.Instance.GetStars();
        TimerManager.StopTimer(openGuide);
        // The delay grows with the star count: 3 stars gives 1.5 seconds, after the last star
        // appears at 0.6.
        TimerManager.StartTimer(openGuide, starNum*0.5f);
    }

    void openGuide()
    {
        Messenger.Broadcast<int>(200u, 11);
    }

    void startShowStar1()
    {
        showStars[0].gameObject.SetActive(true);
        starEffects[0].Play();
    }

    void startShowStar2()
    {
        showStars[1].gameObject.SetActive(true);
        starEffects[1].Play();
    }

    void startShowStar3()
    {
        showStars[2].gameObject.SetActive(true);
        starEffects[2].Play();
    }

	void setAwardView(){

		List<DropManager.DropItem> dropItems=BattleManager.Instance.GetWinDropItems();
		
		float startPosX2 = startPosX;


        SDKManager.Takes.Clear();
		
		
		for (int i=0; i<WinAwards.Count; i++) {
			if(i<dropItems.Count){
                // Every award uses this same icon, whatever its item ID.
                string iconName = "commmon_img_gold";
                int width = WinAwards[i].SetIconNum(iconName, dropItems[i].Num);
				WinAwards[i].SetPosition(startPosX2);
				// For example, with a width of 60 the first award sits at -146 and the next at
				// -46.
				startPosX2+=width+40;

                SDKManager.Takes.Add(AnalyticsEvent.ITEMS[dropItems[i].ID], dropItems[i].Num);
			}else{
				WinAwards[i].Hide();
			}
		}

        SDKManager.Instance.BuyEventDic(AnalyticsEvent.BUY_LV_DROP, 1, AnalyticsEvent.LV_FINISH_GUI, 1);

	}


}
