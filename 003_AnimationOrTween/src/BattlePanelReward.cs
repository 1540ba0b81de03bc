/*
 * Runs the post-battle card draw. Show resets the draw count, loads the VipTable row for the
 * player's VIP level, opens every card and subscribes to VIP level changes. Each click on a
 * face-down card reveals the next award from BattleManager until vipTable.drawTimes is reached. At
 * that point the ok button appears. Ok flips the remaining cards with preview awards and leaves
 * the battle 1.5 seconds later. Clicks past the limit can send the player to the VIP shop page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattlePanelReward : MonoBehaviour {

	public List<BattleCard> cards;

	public UILabel TimesLabel;

	public UILabel VipLabel;

	public GameObject OkBtn;

	public GameObject VipBtn;

	/// <summary>
	/// Cards flipped since Show, compared against vipTable.drawTimes for the draw limit and the
	/// remaining count label.
	/// </summary>
	int selectedTimes;

	/// <summary>
	/// Next index into BattleManager's preview awards, used when the leftover cards are revealed.
	/// </summary>
	int showIndex;


	VipTable vipTable;



	void Awake(){

		for (int i=0; i<cards.Count; i++) {

			UIEventListener.Get(cards[i].gameObject).onClick=CardClick;

		}

		UIEventListener.Get (OkBtn).onClick = OkBtnClick;

		UIEventListener.Get (VipBtn).onClick = VipBtnClick;

	}


	void CardClick(GameObject go){

		BattleCard card = go.GetComponent<BattleCard> ();

		// Cards already face up ignore clicks.
		if (card.isShow () == false) {

			if(selectedTimes<vipTable.drawTimes){

                SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_LOTTERY);

				AudioManager.PlaySound(AudioEnum.Settle_FilpCard, transform,1f);


				// The award depends on how many draws have been made, not on which card was
				// clicked, so the first flip always gets award index 0.
				int awardId=BattleManager.Instance.GetAwardByIndex(selectedTimes);

                List<DropManager.DropItem> dropItems = DropManager.Instance.GetDrop(awardId);

                // Only the first item of the drop is shown and granted.
                DropManager.DropItem dropItem = dropItems[0];

                BattleManager.Instance.AddStarAward(dropItem.ID, dropItem.Num);

                card.SetItem(dropItem.ID, dropItem.Num);
				card.StartRotation();

				AddSelectedTimes();

                Messenger.Broadcast<int>(200u, 11);
                // Stopping before starting means rapid flips leave a single guide broadcast, 1.1
                // seconds after the latest flip.
                TimerManager.StopTimer(checkGuide);
                TimerManager.StartTimer(checkGuide, 1.1f);

                // Keeps a running total per item in SDKManager.Takes, which Show clears.
                if (SDKManager.Takes.ContainsKey(AnalyticsEvent.ITEMS[dropItem.ID]))
                {
                    SDKManager.Takes[AnalyticsEvent.ITEMS[dropItem.ID]] += dropItem.Num;
                }
                else
                {
                    SDKManager.Takes.Add(AnalyticsEvent.ITEMS[dropItem.ID], dropItem.Num);
                }

			}else{
				
				if(BattleManager.Instance.ShowRewardVip()==false){
					return;
				}
				CommonMethodMgr.CreateItemTipsWindow(Localization.Get("Prompt_Buy_Vip"));
				WindowManager.OpenWindow(3008,ShopPage.VipPage,false);
			}

		}

	}

    void checkGuide()
    {
        Messenger.Broadcast<int>(200u, 11);
    }


	void BuyPopupCallBack(object data)
	{
		WindowManager.OpenWindow (3008,ShopPage.VipPage,false);
	}


	void OkBtnClick(GameObject go){
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);
		OkBtn.SetActive (false);

		StartCoroutine ("ShowCardAndGoMain");

        SDKManager.Instance.BuyEventDic(AnalyticsEvent.BUY_LV_REWARD, 1, AnalyticsEvent.LV_FINISH_GUI, 1);
	}

	void VipBtnClick(GameObject go){
        AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

        SDKManager.Instance.doClickEvent(AnalyticsEvent.CLICK_LEVEL_VIP_LOTTERY);

		WindowManager.OpenWindow (3008, ShopPage.VipPage, false);

	}


	void AddSelectedTimes(){
		selectedTimes++;

		ChangeTimesLabel ();

		// Uses an equality test, so the ok button appears on the exact flip that reaches the
		// limit.
		if (selectedTimes == vipTable.drawTimes) {
			OkBtn.gameObject.SetActive(true);
		}
	}



	IEnumerator ShowCardAndGoMain(){
		showOtherCard();
		yield return new WaitForSeconds(1.5f);
		BattleManager.Instance.ExitBattle ();
	} 

	void showOtherCard(){

		// Preview awards start just after the drawn ones. For example, with drawTimes 3 the first
		// leftover card uses index 2 and the next uses index 3.
		showIndex = vipTable.drawTimes - 1;

		for (int i=0; i<cards.Count; i++) {
			BattleCard card=cards[i];
			if(card.isShow()==false){
				int awardId=BattleManager.Instance.GetShowAwardByIndex(showIndex);
				showIndex++;
				DropTable dt=DropManager.Instance.GetDropTableById(awardId);
				List<DropManager.DropItem> dropItems=DropManager.Instance.GetDrop(dt);
				DropManager.DropItem dropItem=dropItems[0];
				
				card.SetItem(dropItem.ID,dropItem.Num);
				card.StartRotation();
			}

		}


		
	}

	void showVipLabel(){
		int vipLevel = Player.Instance.VipLevel;

		int showLevel = vipLevel + 1;

		// Only the next VIP level up to 3 is advertised: VIP 0 to 2 show levels 1 to 3, and VIP 3
		// or higher hides the label.
		if (showLevel<=3) {
            VipLabel.text = string.Format(Localization.Get("Battle_Award_Vip_Con"), showLevel);
			VipLabel.gameObject.SetActive(true);
		}else{ 
			VipLabel.gameObject.SetActive(false);
		}
	}




	void ChangeTimesLabel(){
		TimesLabel.text=string.Format(Localization.Get("CardTimes"),vipTable.drawTimes-selectedTimes);
	}

	public void Show(){
		gameObject.SetActive (true);
		selectedTimes = 0;
		vipTable=(VipTable)TableManager.GetTableData((int)TableID.VipTableID,Player.Instance.VipLevel);
		ChangeTimesLabel ();
		showVipLabel ();
		OkBtn.SetActive (false);

		if(BattleManager.Instance.ShowRewardVip()){
			VipLabel.transform.parent.gameObject.SetActive(true);
		}else
		{
			VipLabel.transform.parent.gameObject.SetActive(false);
		}

		for (int i=0; i<cards.Count; i++) {

			cards[i].Open();
		}

        // Removing before adding keeps repeated Show calls from registering the handler twice;
        // Hide removes it as well.
        Messenger.RemoveListener<int>(140002u, onVipChange);
        Messenger.AddListener<int>(140002u, onVipChange,true,8u);

        SDKManager.Takes.Clear();

	}

	public void Hide(){
		gameObject.SetActive (false);
        Messenger.RemoveListener<int>(140002u, onVipChange);
	}

    void onVipChange(int vip)
    {
        vipTable = (VipTable)TableManager.GetTableData((int)TableID.VipTableID, Player.Instance.VipLevel);
        ChangeTimesLabel();
        showVipLabel();
        // A VIP change can raise drawTimes during the draw, so the ok button is hidden again while
        // draws remain.
        OkBtn.SetActive(selectedTimes >= vipTable.drawTimes);
    }



}
