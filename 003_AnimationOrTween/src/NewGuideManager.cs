/*
 * Drives the step-by-step tutorial guides, reading each step's row from the guide table under the
 * key guideId * 10000 + step; mCurGuideId and mCurSeqNo, both -1 when idle, mark the step on
 * screen. Init loads the saved highlight-button list and per-guide finish flags, then subscribes
 * to the four guide messages. Check starts a guide, OpenUI shows its current step in the guide
 * window, and the message handlers advance, repeat, jump or end it. When a guide ends, finish may
 * chain straight into another guide before the state is cleared. GetBtnPath and its helpers record
 * which on-screen button each step highlights.
 */
using System.Xml;

using System;

using System.Collections.Generic;
using UnityEngine;

using Cmd;

public class NewGuideManager : Singleton<NewGuideManager>
{

    #region constValue

    /// <summary>
    /// Packs a guide id and a step into one table key: guide 3, step 2 becomes 3 * 10000 + 2 =
    /// 30002, so a step number must stay below 10000 or it would collide with the next guide's
    /// keys.
    /// </summary>
    private const int SEQ_TIME = 10000;

    /// <summary>
    /// Delay in seconds before an automatic advance under next condition 2 when the next step does
    /// not pause the game; a pausing next step waits only 0.01 seconds.
    /// </summary>
    private const float DELAYTIME = 0.15f;
    #endregion

    #region fieldValue
    /// <summary>
    /// GuideInfo字段
    /// </summary>
    class GuideItem
    {
        /// <summary>
        /// -1 marks an entry with no guide record; IsFinishGuide treats such an entry as finished.
        /// </summary>
        public int guideID = -1;

        public bool isFinish = false;

        public GuideItem()
        {
        }
    }

    private GuideUI mGuideUI;


    private bool m_isLevel1Opened = false;

    public bool IsLevel_One_Opened
    {
        get { return m_isLevel1Opened; }
        set { m_isLevel1Opened = value; }
    }

    /// <summary>
    /// NewbieCourse.PlayerPrefs 
    /// </summary>
    public bool IsLevel_Zero_Finish
    {
        get
        {
            // The default of 1 makes this true when the key has never been written;
            // IsFirstTime_Relive works the same way.
            return PlayerPrefs.GetInt("IsFinishLevel_Zero", 1) == 1;
        }


        set
        {
            PlayerPrefs.SetInt("IsFinishLevel_Zero", value ? 1 : 0);
        }
    }

    /// <summary>
    /// 复活引导PlayerPrefs
    /// </summary>
    public bool IsFirstTime_Relive
    {
        get
        {
            return PlayerPrefs.GetInt("IsFirstTime_Relive", 1) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("IsFirstTime_Relive", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Highlight data per guide step, matched by BigGuideNum against the guide id and SmallGuideNum
    /// against the step; getButtonData returns the last match, so the order entries are added in
    /// decides which one wins.
    /// </summary>
    public List<UIButtonData> ButtonMessageList = new List<UIButtonData>();

    /// <summary>
    /// current and _path are scratch state for one GetBtnPath run and must be reset by
    /// ProcessingBtn before each run.
    /// </summary>
    public UIButtonData current;
    /// <summary>
    /// These flags choose what GetBtnPath does with the finished entry: add it under
    /// BigGuideNum/SmallGuideNum, or replace the entry under ChangeBigGuideNum/ChangeSmallGuideNum.
    /// Add is checked first if both are set.
    /// </summary>
    public bool IsAddBtnPath = false;
    public bool IsChangeBtnPath = false;
    public string _path = string.Empty;
    public int BigGuideNum = -1;
    public int SmallGuideNum = -1;
    public int ChangeBigGuideNum = -1;
    public int ChangeSmallGuideNum = -1;

    public bool IsGuiding
    {
        get { return mCurGuideId != -1; }
    }

	public GuideEnum CurGuideEnum {
		get{ return (GuideEnum)mCurGuideId; }
	}

    public int CurGuideSeq
    {
        get { return mCurSeqNo; }
    }

    public bool IsWaitingMsg
    {
        get {

            // A step counts as waiting only while a guide and its window exist and the window's
            // current step has not finished.
            if (mCurGuideId == -1 || mCurSeqNo == -1 || mGuideUI == null)
                return false;


            if (mGuideUI && mGuideUI.IsFinish())
                return false;

            GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                     mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;

            // Steps with next condition 3 or 4 only advance on a MSG_GUIDE_SEQ_SHOULD_CONTINUE message, so they
            // count as waiting for one.
            if (Target.nextCondiction == 4 || Target.nextCondiction == 3)
            {
                return true;
            }

            return false;
        } 
    }
    #endregion




  
    private int mCurGuideId = -1;
    private int mCurSeqNo = -1;

    //各字段列表
    private List<GuideItem> mGuideInfoList = new List<GuideItem>();

   

    #region methodPublic

    /// <summary>
    /// Walks from the clicked object up through its parents, prepending each parent's name. For
    /// Root/Panel/Button called on Button, the first call gives Panel/Button, the next gives
    /// Root/Panel/Button, and the call on Root, which has no parent, stores that path. Size is read
    /// once, on the first call, from the object's BoxCollider and rounded up (120.3 becomes 121),
    /// so that object needs a BoxCollider. An object with no parent stores an empty path.
    /// </summary>
    public void GetBtnPath(GameObject obj)
    {
        //当obj父节点存在时，寻找obj路径
        if (obj.transform.parent != null)
        {
            if (_path == string.Empty)
            {
                current.ButtonLen = Mathf.CeilToInt(obj.GetComponent<BoxCollider>().size.x);
                current.ButtonHight = Mathf.CeilToInt(obj.GetComponent<BoxCollider>().size.y);

                if (IsAddBtnPath)
                {
                    current.BigGuideNum = BigGuideNum;
                    current.SmallGuideNum = SmallGuideNum;
                }
                else if (IsChangeBtnPath)
                {
                    current.BigGuideNum = ChangeBigGuideNum;
                    current.SmallGuideNum = ChangeSmallGuideNum;
                }

                _path = obj.transform.parent.name + "/" + obj.name;
            }
            else
            {
                _path = obj.transform.parent.name + "/" + _path;
            }
            GetBtnPath(obj.transform.parent.gameObject);
        }
        else
        {

            // Only the topmost call reaches here, after the whole chain of names has been
            // prepended.
            current.BtnPath = _path;
            if (IsAddBtnPath)
            {
                AddDic(current);

            }
            else if (IsChangeBtnPath)
            {
                ChangePath(current, ChangeBigGuideNum, ChangeSmallGuideNum);
            }
            IsAddBtnPath = false;   
        }


    }

    private void AddDic(UIButtonData data)
    {
        // An entry already in the list is not added again.
        if (!ButtonMessageList.Contains(data))
        {
            ButtonMessageList.Add(data);
        }
    }

    private void ChangePath(UIButtonData data, int BigGuideNum, int SmallGuideNum)
    {
        // -1 in either number means no target step, so nothing is replaced. A matching entry is
        // removed and data is appended at the end, which makes it the one getButtonData picks.
        if (BigGuideNum != -1 && SmallGuideNum != -1)
        {
            for (int i = 0; i < ButtonMessageList.Count;i++)
            {
                if (ButtonMessageList[i].BigGuideNum == BigGuideNum && ButtonMessageList[i].SmallGuideNum == SmallGuideNum)
                {
                    ButtonMessageList.Remove(ButtonMessageList[i]);
                    ButtonMessageList.Add(data);
                }
            }
        }
    }

    /// <summary>
    /// 删除按钮路径信息
    /// </summary>
    /// <param name="BigGuideNum"></param>
    /// <param name="SmallGuideNum"></param>
    public void DeleteBtnPathDate(int BigGuideNum, int SmallGuideNum)
    {
        // Removes every entry for the step, not just the first; -1 in either number leaves the
        // list untouched.
        if (BigGuideNum != -1 && SmallGuideNum != -1)
        {
            ButtonMessageList.RemoveAll(
                x => x.BigGuideNum == BigGuideNum && x.SmallGuideNum == SmallGuideNum
            );
        }
       
    }

    public void ProcessingBtn(GameObject btnObj)
    {
        // Both scratch values are reset here because GetBtnPath keeps prepending to _path and
        // writing into current across its recursive calls.
        _path = string.Empty;
        current = new UIButtonData();
        GetBtnPath(btnObj);
    }


    /// <summary>
    /// 加载按钮坐标列表
    /// </summary>
    public void Init()
    {
        // If the asset is missing, the method returns before subscribing to the guide messages and
        // before loading progress. IsFinishGuide then sees an empty list and reports every guide
        // as finished, so Check starts none.
        ButtonDataFile currentLevel = Resources.Load("NewGuide/ButtonData") as ButtonDataFile;
        if (currentLevel == null)
        {
            return;
        }

        // Cleared first so a repeated Init replaces the list instead of appending to it.
        ButtonMessageList.Clear();

        //复制数据
        for (int i = 0; i < currentLevel.ButtonData.Count; i++)
        {
            ButtonMessageList.Add(currentLevel.ButtonData[i]);
        }

        
        //监听新手引导事件
        Messenger.AddListener<int>((uint)MessageID.MSG_GUIDE_SEQ_FINISH, onSeqFinish, true, 8u);
        Messenger.AddListener<int>((uint)MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, onShouldContinue, true, 8u);
        Messenger.AddListener<int>((uint)MessageID.MSG_GUIDE_GUI_SHOULD_JUMP, onForceJump, true, 8u);
        Messenger.AddListener<int>((uint)MessageID.MSG_GUIDE_SEQ_SHOULD_REDO, onReDo, true, 8u);

        // Progress loads last; a null result means no saved data, and GetGuideInfo then builds a
        // fresh record.
        GetGuideInfo(XmlConvert<guideInfo>.GetData("PlayerGuideData"));
    }



    /// <summary>
    /// Appends one GuideItem per saved guide, or on first run as many as GuideEnum has values minus
    /// one, with ids 1, 2, 3 and so on at position id - 1, which IsFinishGuide and onSeqFinish
    /// index by. Saved data is appended in stored order, so it must list guide 1 first for that
    /// indexing to hold. The list is not cleared here.
    /// </summary>
    public void GetGuideInfo(guideInfo guideInfo)
    {
        //存在数据时
        if (guideInfo != null)
        {
            List<guideItem> list = guideInfo.guideList;
            for (int i = 0; i < list.Count; i++)
            {
                GuideItem item = new GuideItem();
                item.guideID = list[i].guideId;
                item.isFinish = list[i].isFinish;
                mGuideInfoList.Add(item);
            }
        }
        //首次进入时
        else
        {
            GuideEnum guide = GuideEnum.NULL;
            for (int i = 0; i < Enum.GetValues(guide.GetType()).Length - 1; i++)
            {
                GuideItem item = new GuideItem();
                item.guideID = i + 1;
                mGuideInfoList.Add(item);
            }
        }
    }

    /// <summary>
    /// Writes every guide's id and finish flag, not just the changed one, so the saved data mirrors
    /// the whole list.
    /// </summary>
    public void saveGuideInfo()
    {
        guideInfo guideList = new guideInfo();

        for (int i = 0; i < mGuideInfoList.Count; i++)
        {
            guideItem item = new guideItem();
            item.guideId = mGuideInfoList[i].guideID;
            item.isFinish = mGuideInfoList[i].isFinish;
            guideList.guideList.Add(item);
        }

        XmlConvert<guideInfo>.SaveData(guideList, "PlayerGuideData");
    }


    //已完结或无引导记录时返回true
    public bool IsFinishGuide(int guideID)
    {
        // With no records at all, every guide counts as finished.
        if (mGuideInfoList.Count <= 0)
        {
            return true;
        }

        // Indexes by guideID - 1, so guide ids start at 1, and an id past the end of the list
        // throws ArgumentOutOfRangeException.
        GuideItem item = mGuideInfoList[guideID - 1];
        if (item.guideID == -1)
        {
            return true;
        }
        else
        {
            return item.isFinish;
        }
    }

    /// <summary>
    /// Starts guide guideID at step seq if its table row exists and the guide is not finished, and
    /// returns true when it starts. The current guide and step are set before OpenUI, so with a
    /// delay IsGuiding is already true while the timer runs. A guide already running is overwritten
    /// without being closed.
    /// </summary>
    public bool Check(int guideID, float delay = 0, int seq = 1)
    {
        //测试中不弹新手引导
        if (TestManager.IS_TEST && !TestManager.IsGuide)
            return false;


        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                     guideID * SEQ_TIME + seq) as GuideTable;
        if (Target == null)
        {
            Debug.LogError("GuideID Not Found : " + guideID);
            return false;
        }


        if (IsFinishGuide(guideID))
        {
            return false;
        }

        mCurGuideId = guideID;
        mCurSeqNo = seq;

        if (delay > 0)
        {
            TimerManager.StartTimer(new TimerCallBack(OpenUI), delay);
        }
        else
        {
            OpenUI();
        }

		return true;
    }

    /// <summary>
    /// 准备新手引导所需的数据
    /// </summary>
    public void setData()
    {
        // Guide ids 4, 5, 6, 7 and 9 clear the player's battle sequence; other guides leave it
        // untouched.
        if (mCurGuideId == 4 || mCurGuideId == 5 || mCurGuideId == 6 || mCurGuideId == 7 || mCurGuideId == 9)
        {
            //清空战斗数据
            Player.Instance.ClearBattleSequenceCharacter();
        }
    }
    #endregion

    #region UI方法

    /// <summary>
    /// Shows the current step; a row with isPause 1 stops game time until onSeqFinish sets it back
    /// to 1. The window is created on first use and reused while active. When inactive, it is
    /// reopened through WindowManager and mGuideUI keeps its old reference. checkLogicToDo then
    /// runs the step's side effects.
    /// </summary>
    void OpenUI()
    {
        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
             mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;
        if (Target != null)
        {
            if (Target.isPause == 1)
            {
                Time.timeScale = 0;

            }

            // data is null when no button entry matches this step.
            UIButtonData data = getButtonData(Target.guideID,Target.seqNo);


            if (mGuideUI == null)
            {
                mGuideUI = WindowManager.OpenWindow((int)WindowType.GuideWindow, new object[] { Target, data }) as GuideUI;
            }
            else if (mGuideUI.isActiveAndEnabled)
            {
                mGuideUI.Active(Target, data);
            }
            else
            {
                WindowManager.OpenWindow((int)WindowType.GuideWindow, new object[] { Target, data });
            }

            checkLogicToDo();
        }
        else
        {
            Debug.LogError("OpenUI Fail : mCurGuideId = " + mCurGuideId + "mCurSeqNo = " + mCurSeqNo);
        }
    }



    void checkLogicToDo()
    {
        if (mCurGuideId == (int)GuideEnum.BATTLE_OP && mCurSeqNo > 1)//第一关爆炸数字第二行开始
        {
            Singleton<BattleManager>.Instance.StartStarThreeAnim(0.5f);
        }
        else if (mCurGuideId == (int)GuideEnum.BATTLE_AUTO && mCurSeqNo >= 1)//开启自动战斗按钮
        {
            Singleton<BattleManager>.Instance.SetAutoFightBtn(true);
            Singleton<BattleManager>.Instance.EnableAutoFight();
        }
        else if (mCurGuideId == (int)GuideEnum.GO_TO_LEVEL_1 || mCurGuideId == (int)GuideEnum.GO_TO_LEVEL_2 || mCurGuideId == (int)GuideEnum.GO_TO_LEVEL_3 || mCurGuideId == (int)GuideEnum.GO_TO_LEVEL_4)
        {
            if (mCurSeqNo == 1)
            {
                //创建活跃逻辑。计算出当前关卡所需的活跃点数，看是否足够。不满足补充活跃点。
                int count = ItemDataManager.Instance.GetPlayerMoneyNum((int)MoneyType.Power);
                // Level ids follow guide ids one to one: a guide id of 4 gives 5010100 + 4 - 3 =
                // 5010101, and each next guide id gives the next level id.
                int levelID = 5010100 + (int)mCurGuideId - 3;
                LevelTable data = Singleton<LevelManager>.Instance.GetLevelById(levelID);
                int energy = data.useEnergy;
                // Tops energy up to exactly the level's cost: with 3 owned and a cost of 5, 2 are
                // added; with enough already owned, nothing changes.
                if (count < energy)//补充点数
                {
                    ItemDataManager.Instance.UpdatePlayerMoney(MoneyType.Power, energy - count);
                }

                //创建弹出窗口
                Singleton<LevelManager>.Instance.SetStartPop(true);
                Singleton<LevelManager>.Instance.SetDelayPop(false);
            }
        }
        else if (mCurGuideId == (int)GuideEnum.GO_TO_ELITE)
        {
            if (mCurSeqNo == 1)
            {
                // Ensures at least one of item 1041510, which ITEMS in AnalyticsEvent maps to the
                // ticket name, without adding another if one is owned.
                if (ItemDataManager.Instance.GetItemFromID(1041510).ItemCount < 1)
                {
                    ItemDataManager.Instance.AddItemByID(1041510, 1, true);
                }
                Singleton<LevelManager>.Instance.SetStartPop(false);
            }
        }
    }

    /// <summary>
    /// Runs from onSeqFinish before its last-step check, so a step change made here is what that
    /// check and any later doNextSeq see.
    /// </summary>
    void checkLogicToDone()
    {
        if (mCurGuideId == (int)GuideEnum.BATTLE_OP && mCurSeqNo > 1)//第一关爆炸数字第二行开始
        {
            Singleton<BattleManager>.Instance.StopStarThreeAnim();
        }
        else if (mCurGuideId == (int)GuideEnum.BATTLE_AUTO && mCurSeqNo == 1)
        {
            //从第一条信息点下一步时判断是否已开启Vip  如果开启则转到第二条信息并关闭引导界面
            if (Player.Instance.VipLevel > 0)
            {        
                // Jumping to step 2 here makes onSeqFinish treat step 2 as the finished one: the
                // guide ends if it has only two steps, and otherwise a later advance goes to step
                // 3.
                mCurSeqNo = 2;
                mGuideUI.Close();
            }
        }
        else if (mCurGuideId == (int)GuideEnum.bobi && mCurSeqNo == 4)
        {
            // Step 4 of bobi raises its own continue message, which onShouldContinue then handles
            // for the current step.
            Messenger.Broadcast<int>((uint)MessageID.MSG_GUIDE_SEQ_SHOULD_CONTINUE, (int)GuideEnum.bobi);
        }
    }

    /// <summary>
    /// Scans the whole list and keeps the last matching entry, returning null when none matches.
    /// </summary>
    private UIButtonData getButtonData(int guideId,int seqNo)
    {
        UIButtonData data = null;
        for (int i = 0; i < Singleton<NewGuideManager>.Instance.ButtonMessageList.Count; i++)
        {
            if (Singleton<NewGuideManager>.Instance.ButtonMessageList[i].BigGuideNum == guideId && Singleton<NewGuideManager>.Instance.ButtonMessageList[i].SmallGuideNum == seqNo)
            {
                data = Singleton<NewGuideManager>.Instance.ButtonMessageList[i];
            }
        }
        return data;
    }
    #endregion
    #region MessageHandler

    /// <summary>
    /// Handles the continue message for the running guide only. Under next condition 3, the first
    /// message finishes the open step window and a later one advances. Under condition 4, one
    /// message does both.
    /// </summary>
    void onShouldContinue(int guideID)
    {
        //引导类型不同
        if (guideID != mCurGuideId)
        {
            return;
        }

        //根据类型判断是否执行下一条信息
        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                       mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;
        if (Target != null)
        {
            if (Target.nextCondiction == 3)
            {
                if (!mGuideUI.IsFinish())
                {
                    mGuideUI.Finish((int)MessageReson.FromManual);
                }
                else
                {
                    doNextSeq();
                }
            }
            else if (Target.nextCondiction == 4)
            {
                if (!mGuideUI.IsFinish())
                {
                    mGuideUI.Finish((int)MessageReson.FromManual);
                }

                doNextSeq();
            }
        }
    }

    /// <summary>
    /// 强制跳转到指定序列
    /// </summary>
    /// <param name="guideID"></param>
    void onForceJump(int guideID)
    {
        //引导类型不同
        if (guideID != mCurGuideId)
        {
            return;
        }

        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                     mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;
        if (Target != null)
        {
            if (!mGuideUI.IsFinish())
            {
                mGuideUI.Finish((int)MessageReson.FromManual);
            }

            //当跳转ID为0时 结束当前模块
            if (Target.JumpToSeq == 0)
            {
                finish();
            }          
            else
            {
                // The step is set directly, so the target step's own row decides what happens
                // next.
                mCurSeqNo = Target.JumpToSeq;
                OpenUI();
            }

        }
    }

    /// <summary>
    /// 重新执行该序列
    /// </summary>
    /// <param name="guideID"></param>
    void onReDo(int guideID)
    {
        //引导类型不同
        if (guideID != mCurGuideId)
        {
            return;
        }

        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                     mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;
        if (Target != null)
        {
            
            // Only steps that wait for a continue message are shown again; other steps ignore the
            // redo request.
            if (Target.nextCondiction == 4 || Target.nextCondiction == 3)
            {
                OpenUI();
            }


        }
    }

    void onSeqFinish(int seqNo)
    {
        // Only the step number is compared, not the guide id, so a finish message carrying the
        // same step number from another guide is also accepted.
        if (seqNo != mCurSeqNo)
        {
            return;
        }

        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                        mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;

        //存储进度
        if (Target != null && Target.isSave == 1)
        {
            mGuideInfoList[mCurGuideId - 1].isFinish = true;
            saveGuideInfo();
        }

        checkLogicToDone();

        // Game time resumes here whatever the step's isPause value, undoing any pause OpenUI set.
        Time.timeScale = 1;

        if (mCurSeqNo >= Target.seqCount)
        {
            finish();
        }
        else if (Target != null && Target.nextCondiction == 2)
        {
            //若是暂停操作seq 直接处理
            GuideTable Next = TableManager.GetTableData((int)TableID.GuideTableID,
                        mCurGuideId * SEQ_TIME + mCurSeqNo + 1) as GuideTable;
            // Next condition 2 advances on its own after a timer, 0.01 seconds for a pausing next
            // step and DELAYTIME otherwise. Conditions 3 and 4 do nothing here and wait for a
            // continue message.
            if (Next.isPause == 1)
            {
                TimerManager.StartTimer(new TimerCallBack(doNextSeq), 0.01f);
            }
            else
            {
                TimerManager.StartTimer(new TimerCallBack(doNextSeq), DELAYTIME);
            }
        }

    }

    /// <summary>
    /// Moves to the next step and shows it while one remains; at the last step it ends the guide
    /// instead.
    /// </summary>
    void doNextSeq()
    {
        GuideTable Target = TableManager.GetTableData((int)TableID.GuideTableID,
                        mCurGuideId * SEQ_TIME + mCurSeqNo) as GuideTable;

        if (Target != null)
        {
            if (mCurSeqNo < Target.seqCount)
            {
                mCurSeqNo += 1;
                OpenUI();
            }
            else
            {
                finish();
            }
        }
    }

    /// <summary>
    /// clear is skipped when a chained guide started, because Check has already replaced the
    /// current guide and step and clearing would wipe them.
    /// </summary>
    void finish()
    {
        //检查是否连锁引导
        if (!checkSomethingToDo())
        {
            clear();
        }

    }

    /// <summary>
    /// Returns true only when a chained Check started another guide. The hongbao branch opens the
    /// sign-in window when CheckSigninPageState returns any entries, but still returns false, so
    /// the state is cleared afterwards.
    /// </summary>
    bool checkSomethingToDo()
    {
        // Guide 17 chains into GO_TO_ELITE at step 2 only when the first section has no hard level,
        // or its first hard level is not positive.
        if (mCurGuideId == 17)
        {
            // This runs whether or not the chain to GO_TO_ELITE follows.
            Singleton<LevelManager>.Instance.ShowMainAwardBtn(true);
            int levelID = 0;
            if (Singleton<LevelManager>.Instance.GetSectionData()[0].hardLevels.Count > 0)
            {
                levelID = Singleton<LevelManager>.Instance.GetSectionData()[0].hardLevels[0];
            }
            if (levelID <= 0)
            {
                return Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.GO_TO_ELITE, 0, 2);
            }
            else
                return false;
        }
        else if (mCurGuideId == (int)GuideEnum.tupo)
        {
            return Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.jiuren, 0, 1);
        }
        else if (mCurGuideId == (int)GuideEnum.jiuren)
        {
            return Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.GO_TO_LEVEL_2, 0, 1);
        }
        else if (mCurGuideId == 2)
        {
            return Singleton<NewGuideManager>.Instance.Check((int)GuideEnum.hongbao, 0, 1);
        }
        else if (mCurGuideId == (int)GuideEnum.hongbao)
        {
            List<int> reslt = CommonMethodMgr.CheckSigninPageState();

            if(reslt.Count > 0)
            {
                WindowManager.OpenWindow((int)WindowType.SigninWindow);
            }

        }

        return false;
    }

    /// <summary>
    /// Setting both fields to -1 makes IsGuiding false again.
    /// </summary>
    void clear()
    {
        mCurGuideId = -1;
        mCurSeqNo = -1;
    }
    #endregion

}
