/*
 * Plays scripted story sequences in battle: BattleInit loads the level's before, boss and after
 * stories plus scene trigger stories, and pre-builds every actor they reference under one
 * persistent StoryRoot. Play then walks a story's dialogs through a timer-driven chain: PlayDialog
 * starts the dialog's before-anims, ShowDialogUI shows its text after DelayTime, and GoNextDialog
 * advances after KeepTime. After the last dialog, AfterAnims plays the last dialog's after-anims
 * and EndStory restores fog, the main camera and the battle window, then calls the end callback.
 * BattleInit must run before any Play, since Play positions mStoryRoot and PlayDialog activates
 * mStoryCamera, which only CreateCamera builds.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryManager : Singleton<StoryManager>
{
    public delegate void PlaybackDelegate(object arg);

    private StoryData mCurStory;

    private int mCurDialogIndex;

    private StoryWindow mWindow;

    private GameObject mStoryCamera;

    private Animation mCameraAnim;

    private PlaybackDelegate mEndCallback;

    /// <summary>
    /// Holds the argument passed to Play for the end callback; Play stores it with an "as Object"
    /// cast, so any argument that is not a UnityEngine.Object is stored as null.
    /// </summary>
    private Object arg;

    /// <summary>
    /// Actor objects keyed by anim id, filled by addRoleList; camera ids are never stored here
    /// because InitAnimGameObject returns null for them.
    /// </summary>
    private Dictionary<int, GameObject> mAllAnims = new Dictionary<int, GameObject>();

    private Dictionary<int, StoryData> mTriggerStory = new Dictionary<int, StoryData>();

    /// <summary>
    /// Maps the ids that IsJiJia accepts (11 to 15) to the single equipment id that
    /// InitAnimGameObject passes to Avatar.Create.
    /// </summary>
    private Dictionary<int, int> mJiJiaEquip = new Dictionary<int, int>();

    /// <summary>
    /// Guards InitWindow so the story window is opened once per story; EndStory resets it.
    /// </summary>
    private bool isInit;

    private LevelTable mLevelTable;

    private SceneTableData mSceneData;

    private StoryData mBeforeStory;

    private StoryData mBossStory;

    private StoryData mAfterStory;

    private GameObject mStoryRoot;

    public void Init()
    {
        this.mJiJiaEquip[11] = 2051990;
        this.mJiJiaEquip[12] = 2052990;
        this.mJiJiaEquip[13] = 2053990;
        this.mJiJiaEquip[14] = 2054990;
        this.mJiJiaEquip[15] = 2055990;
    }

    /// <summary>
    /// Resets the per-battle story state, reloads all stories for the current level and scene,
    /// pre-builds their actors, and may start the before story. For type-3 levels it first shows
    /// the window's ShowLongLong view and delays the before story by 9 seconds; for other levels
    /// the before story plays at once with no end callback.
    /// </summary>
    public void BattleInit()
    {
        this.mLevelTable = Singleton<LevelManager>.Instance.GetCurFightLevel();
        this.mSceneData = SceneMapManager.SceneTableData;
        this.mStoryRoot = new GameObject("StoryRoot");
        // StoryRoot survives scene loads, so it lives until DestoryStory removes it.
        Object.DontDestroyOnLoad(this.mStoryRoot);
        this.mBeforeStory = null;
        this.mBossStory = null;
        this.mAfterStory = null;
        // Trigger stories are keyed by each loaded StoryData's own StoryID, not by the trigger
        // index; a repeated id keeps the last one loaded.
        this.mTriggerStory.Clear();
        this.mBeforeStory = this.LoadStory(this.mLevelTable.levelEnterStoryID);
        this.mBossStory = this.LoadStory(this.mLevelTable.bossDramaID);
        this.mAfterStory = this.LoadStory(this.mLevelTable.levelOverStoryID);
        for (int i = 0; i < this.mSceneData.Triggers.Count; i++)
        {
            StoryData sd = this.LoadStory(this.mSceneData.Triggers[i].StoryID);
            if (sd != null)
            {
                this.mTriggerStory[sd.StoryID] = sd;
            }
        }
        // Actors are built only after every story is loaded, so addRoleList can skip ids already
        // shared by earlier stories.
        this.GetAllStoryRole();
        if (this.mBeforeStory != null && this.CanStory())
        {
            if (this.mLevelTable.type == 3)
            {
                this.InitWindow();
                if (this.mWindow != null)
                {
                    this.mWindow.ShowLongLong(true);
                    TimerManager.StartTimer(new TimerCallBack(this.PlayBeforeStory), 9f);
                }
            }
            else
            {
                this.Play(this.mBeforeStory, null);
            }
        }
    }

    /// <summary>
    /// Ids of zero or less mean no story and give null; otherwise the asset is loaded from
    /// Resources, e.g. 1203 loads "StoryAsset/1203", which is also null if no such asset exists.
    /// </summary>
    private StoryData LoadStory(int id)
    {
        return id > 0 ? Resources.Load<StoryData>("StoryAsset/" + id) : null;
    }

    /// <summary>
    /// Builds the hidden actor for one anim id, trying the cases in order: role ids 1 to 5 get that
    /// hero's default suit, ids 11 to 15 get their mJiJiaEquip equipment, table Type 20 rows get
    /// their prefab instantiated, table Type 19 rows build the story camera and return null, and
    /// any other id becomes an Enemy avatar with no equipment list. Each built object is parented
    /// to mStoryRoot and left inactive for StoryAnim to use.
    /// </summary>
    private GameObject InitAnimGameObject(int id)
    {
        if (this.IsRole(id))
        {
            Hero specificHero = Player.Instance.GetSpecificHero(id);
            List<int> list = new List<int>();
            list.Add(specificHero.RoleProperAttrTable.defaultSuit);
            GameObject gameObject = Avatar.Create(list, CharacterType.Hero, id);
            gameObject.transform.parent = this.mStoryRoot.transform;
            gameObject.GetComponent<Avatar>().IsUpdateBound = true;
            gameObject.SetActive(false);
            return gameObject;
        }
        if (this.IsJiJia(id))
        {
            List<int> list2 = new List<int>();
            list2.Add(this.mJiJiaEquip[id]);
            GameObject gameObject2 = Avatar.Create(list2, CharacterType.Hero, id);
            gameObject2.transform.parent = this.mStoryRoot.transform;
            gameObject2.GetComponent<Avatar>().IsUpdateBound = true;
            gameObject2.SetActive(false);
            return gameObject2;
        }
        if (this.IsObject(id))
        {
            ModelResTable modelResTable = TableManager.GetTableData((int)TableID.ModelResTableID, (long)id) as ModelResTable;
            Object res = ResourceMgr.LoadAsset(modelResTable.ModelId, RegularResType.OtherPrefab, false, true);
            GameObject gameObject3 = Object.Instantiate(res) as GameObject;
            // Skinned meshes keep updating while off screen so posed story objects are not culled
            // with stale bounds.
            gameObject3.transform.GetComponentInChildren<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            gameObject3.transform.parent = this.mStoryRoot.transform;
            gameObject3.SetActive(false);
            return gameObject3;
        }
        if (this.IsCameraAnim(id))
        {
            this.CreateCamera(id);
            return null;
        }
        CharacterType type = CharacterType.Enemy;
        GameObject gameObject4 = Avatar.Create(null, type, id);
        gameObject4.transform.parent = this.mStoryRoot.transform;
        gameObject4.GetComponent<Avatar>().IsUpdateBound = true;
        gameObject4.SetActive(false);
        return gameObject4;
    }

    /// <summary>
    /// Builds the story camera once; later camera ids are ignored because mStoryCamera is already
    /// set, so every story shares the first camera prefab and its Animation.
    /// </summary>
    private void CreateCamera(int id)
    {
        if (this.mStoryCamera == null)
        {
            ModelResTable modelResTable = TableManager.GetTableData((int)TableID.ModelResTableID, (long)id) as ModelResTable;
            Object res = ResourceMgr.LoadAsset(modelResTable.ModelId, RegularResType.OtherPrefab, false, true);
            this.mStoryCamera = (Object.Instantiate(res) as GameObject);
            this.mStoryCamera.transform.parent = this.mStoryRoot.transform;
            this.mStoryCamera.SetActive(false);
            // The prefab's own children are removed and replaced by a fresh "camera" child turned
            // 180 degrees on Y, so the prefab's Animation drives the parent while the child only
            // supplies the view and listener.
            for (int i = 0; i < this.mStoryCamera.transform.childCount; i++)
            {
                Object.Destroy(this.mStoryCamera.transform.GetChild(i).gameObject);
            }
            GameObject gameObject = new GameObject("camera");
            gameObject.transform.parent = this.mStoryCamera.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            gameObject.AddComponent<AudioListener>();
            gameObject.AddComponent<GUILayer>();
            gameObject.AddComponent<FlareLayer>();
            Camera component = gameObject.GetComponent<Camera>();
            component.fieldOfView = 45f;
            this.mCameraAnim = this.mStoryCamera.GetComponent<Animation>();
            // Stopped here so no clip runs until PlayCameraAnim is called.
            this.mCameraAnim.Stop();
        }
    }

    public void Rest()
    {
        this.mCurDialogIndex = 0;
    }

    public void SetWindow(StoryWindow sw)
    {
        this.mWindow = sw;
    }

    public void DestoryStory()
    {
        if (this.mStoryRoot != null)
        {
            Object.Destroy(this.mStoryRoot);
            this.mStoryRoot = null;
        }
    }

    /// <summary>
    /// Hides the battle window and opens window 111000 once; a second call before EndStory does
    /// nothing.
    /// </summary>
    public void InitWindow()
    {
        if (!this.isInit)
        {
            this.isInit = true;
            Singleton<BattleManager>.Instance.SetWindowActive(false);
            WindowManager.OpenWindow(111000, null);
        }
    }

    public void PlayBeforeStory()
    {
        this.Play(this.mBeforeStory, new PlaybackDelegate(this.BeforeCallback));
        if (this.mWindow != null)
        {
            this.mWindow.ShowLongLong(false);
        }
    }

    /// <summary>
    /// When the before story ends, guide check 13 runs only if FirstShowGift returns false.
    /// </summary>
    private void BeforeCallback(object arg)
    {
        if (Singleton<SDKManager>.Instance.FirstShowGift())
        {
            return;
        }
        this.initGuide();
    }

    private void initGuide()
    {
        Singleton<NewGuideManager>.Instance.Check(13, 0f, 1);
    }

    /// <summary>
    /// Returns false without playing when the level has no boss story; unlike the end and trigger
    /// variants, this one does not check CanStory.
    /// </summary>
    public bool PlayBossStory(PlaybackDelegate endCallback = null, object arg = null)
    {
        if (this.mBossStory == null)
        {
            return false;
        }
        this.Play(this.mBossStory, endCallback, arg);
        return true;
    }

    public bool PlayEndStory(PlaybackDelegate endCallback = null, object arg = null)
    {
        if (this.mAfterStory == null)
        {
            return false;
        }
        if (!this.CanStory())
        {
            return false;
        }
        this.Play(this.mAfterStory, endCallback, arg);
        return true;
    }

    /// <summary>
    /// Plays a trigger story only if the id is positive, was loaded by BattleInit, and CanStory
    /// allows it; any failed check returns false and leaves the current state untouched.
    /// </summary>
    public bool PlayTriggerStory(int animId, PlaybackDelegate endCallback = null, object arg = null)
    {
        if (animId <= 0)
        {
            return false;
        }
        if (!this.mTriggerStory.ContainsKey(animId))
        {
            return false;
        }
        if (!this.CanStory())
        {
            return false;
        }
        this.Play(this.mTriggerStory[animId], endCallback, arg);
        return true;
    }

    /// <summary>
    /// Starts a story from its first dialog, replacing any previous end callback and argument. Fog
    /// is turned off here and turned back on only in EndStory.
    /// </summary>
    public void Play(StoryData sd, PlaybackDelegate endCallback = null, object arg = null)
    {
        this.mCurStory = sd;
        // Actor positions in the story are relative to StoryRoot, so the whole group is moved to
        // the story's centre first.
        this.mStoryRoot.transform.position = sd.CenterPosition;
        this.mStoryRoot.transform.rotation = Quaternion.Euler(sd.CenterRotation);
        RenderSettings.fog = false;
        this.InitWindow();
        this.Rest();
        this.mEndCallback = endCallback;
        this.arg = arg as Object;
        this.PlayDialog();
    }

    /// <summary>
    /// Unlike LoadStory there is no id check; a missing asset silently plays nothing and its
    /// callback is never called.
    /// </summary>
    public void Play(int id, PlaybackDelegate endCallback = null, object arg = null)
    {
        StoryData storyData = Resources.Load<StoryData>("StoryAsset/" + id);
        if (storyData != null)
        {
            this.Play(storyData, endCallback, arg);
        }
    }

    /// <summary>
    /// Runs one dialog step, or finishes the story when the index has passed the last dialog. With
    /// 3 dialogs, indexes 0, 1 and 2 play dialogs and index 3 goes to AfterAnims.
    /// </summary>
    private void PlayDialog()
    {
        // The main camera is hidden on every step, so the story camera is the only active view
        // until EndStory.
        if (MainCamera.Instance != null)
        {
            MainCamera.Instance.gameObject.SetActive(false);
        }
        this.mStoryCamera.SetActive(true);
        if (this.mCurDialogIndex == this.mCurStory.Dialogs.Count)
        {
            this.AfterAnims();
            return;
        }
        StoryDialogAttr storyDialogAttr = this.mCurStory.Dialogs[this.mCurDialogIndex];
        List<StoryAnimAttr> beforeAnims = storyDialogAttr.BeforeAnims;
        for (int i = 0; i < beforeAnims.Count; i++)
        {
            StoryAnimAttr attr = beforeAnims[i];
            StoryAnim storyAnim = new StoryAnim(attr);
            storyAnim.Play();
        }
        // The dialog object rides along as the timer argument, so ShowDialogUI shows the dialog
        // that was current when this step began.
        TimerManager.StartTimer(new TimerCallBack1(this.ShowDialogUI), storyDialogAttr.DelayTime, storyDialogAttr);
    }

    /// <summary>
    /// Shows the speaker's name, head image and text on the left for HeadDirection 1 or the right
    /// for 2; any other value shows no panel but still enables clicks and starts the KeepTime timer
    /// that advances the story.
    /// </summary>
    private void ShowDialogUI(object arg)
    {
        StoryDialogAttr storyDialogAttr = (StoryDialogAttr)arg;
        string head;
        string name = this.GetRoleAttr(storyDialogAttr.RoleID, out head);
        if (this.mWindow != null)
        {
            if (storyDialogAttr.HeadDirection == 1)
            {
                this.mWindow.ShowLeftPanel(head, name, storyDialogAttr.Context);
            }
            else if (storyDialogAttr.HeadDirection == 2)
            {
                this.mWindow.ShowRightPanel(head, name, storyDialogAttr.Context);
            }
            this.mWindow.SetClick(true);
        }
        TimerManager.StartTimer(new TimerCallBack(this.GoNextDialog), storyDialogAttr.KeepTime);
    }

    private void setClickTrue()
    {
        this.mWindow.SetClick(true);
    }

    /// <summary>
    /// After-anims come only from the last dialog; each dialog's AfterAnims list is otherwise used
    /// only when AddRoleStory pre-builds actors.
    /// </summary>
    private void AfterAnims()
    {
        StoryDialogAttr storyDialogAttr = this.mCurStory.Dialogs[this.mCurStory.Dialogs.Count - 1];
        List<StoryAnimAttr> afterAnims = storyDialogAttr.AfterAnims;
        for (int i = 0; i < afterAnims.Count; i++)
        {
            StoryAnimAttr attr = afterAnims[i];
            StoryAnim storyAnim = new StoryAnim(attr);
            storyAnim.Play();
        }
        TimerManager.StartTimer(new TimerCallBack(this.EndStory), storyDialogAttr.NextTime);
    }

    /// <summary>
    /// Restores the battle view in a fixed order and calls the end callback last, so a callback
    /// that starts another story begins from a fully restored state with isInit cleared.
    /// </summary>
    private void EndStory()
    {
        RenderSettings.fog = true;
        this.mCameraAnim.Stop();
        this.mStoryCamera.SetActive(false);
        // Every pre-built actor is hidden, not only those this story used, since all stories share
        // mAllAnims.
        foreach (GameObject current in this.mAllAnims.Values)
        {
            current.SetActive(false);
        }
        if (MainCamera.Instance != null && !MainCamera.Instance.gameObject.activeSelf)
        {
            MainCamera.Instance.gameObject.SetActive(true);
        }
        WindowManager.CloseCurrentWindow();
        Singleton<BattleManager>.Instance.SetWindowActive(true);
        this.isInit = false;
        if (this.mEndCallback != null)
        {
            this.mEndCallback(this.arg);
        }
    }

    /// <summary>
    /// Advances one dialog; the KeepTime timer is stopped first so a call made before it fires does
    /// not leave it pending to advance a second time.
    /// </summary>
    public void GoNextDialog()
    {
        TimerManager.StopTimer(new TimerCallBack(this.GoNextDialog));
        if (this.mWindow != null)
        {
            this.mWindow.SetClick(false);
            this.mWindow.HidePanel();
        }
        this.mCurDialogIndex++;
        this.PlayDialog();
    }

    public bool IsObject(int id)
    {
        ModelResTable modelResTable = TableManager.GetTableData((int)TableID.ModelResTableID, (long)id) as ModelResTable;
        return modelResTable != null && modelResTable.Type == 20;
    }

    /// <summary>
    /// Role ids are 1 to 5 inclusive; GetRoleAttr and InitWindow-side lookups rely on the same
    /// range.
    /// </summary>
    public bool IsRole(int id)
    {
        return id >= 1 && id <= 5;
    }

    public bool IsJiJia(int id)
    {
        return id >= 11 && id <= 15;
    }

    public bool IsCameraAnim(int id)
    {
        ModelResTable modelResTable = TableManager.GetTableData((int)TableID.ModelResTableID, (long)id) as ModelResTable;
        return modelResTable != null && modelResTable.Type == 19;
    }

    public void PlayCameraAnim(string name)
    {
        this.mCameraAnim.Play(name);
    }

    /// <summary>
    /// Type-3 levels always allow stories; other levels allow them only when the level's index and
    /// section both equal LevelManager's maximums, e.g. index 4 and section 2 with maximums 4 and 2
    /// gives true, while a replayed index 3 gives false.
    /// </summary>
    public bool CanStory()
    {
        if (this.mLevelTable.type == 3)
        {
            return true;
        }
        int index = this.mLevelTable.index;
        int section = this.mLevelTable.section;
        return index == Singleton<LevelManager>.Instance.GetMaxLevel() && section == Singleton<LevelManager>.Instance.GetMaxSectin();
    }

    /// <summary>
    /// Opens the story window directly, bypassing InitWindow and its isInit flag, shows the
    /// guide-end view, and after 12 seconds runs ResetNewGuide.
    /// </summary>
    public void EndNewGuide()
    {
        Singleton<BattleManager>.Instance.SetWindowActive(false);
        WindowManager.OpenWindow(111000, null);
        this.mWindow.ShowGuideEndLong();
        this.mWindow.ShowLongLong(true);
        TimerManager.StartTimer(new TimerCallBack(this.ResetNewGuide), 12f);
    }

    /// <summary>
    /// Clears the battle characters, resets the current hero, disables its navigation agent and
    /// obstacle, moves it far off to (10000, 10000, 10000), reloads its attributes from
    /// roleproperty row 1010001 and then goes to the main city.
    /// </summary>
    public void ResetNewGuide()
    {
        this.mWindow.ShowLongLong(false);
        Singleton<BattleManager>.Instance.EndNewGuide();
        Player.Instance.ClearBattleSequenceCharacter();
        Player.Instance.CurHero.Reset();
        Player.Instance.CurHero.CharacterNavMeshAgent.enabled = false;
        Player.Instance.CurHero.CharacterNavMeshObstacle.enabled = false;
        Player.Instance.CurHero.CatchedTrans.position = new Vector3(10000f, 10000f, 10000f);
        RolepropertyTable rolepropertyTable = (RolepropertyTable)TableManager.GetTableData((int)TableID.RolepropertyTableID, 1010001L);
        Player.Instance.CurHero.SetCharacterAttr(rolepropertyTable);
        SceneMapManager.GotoMainCity(false);
    }

    /// <summary>
    /// Returns the speaker's localized name and sets head to its image name. Ids 1 to 15 are
    /// resolved by the switch, so ids 6 to 10 match no case and return empty strings; any other id,
    /// including zero or negatives, is looked up in the model table and gives empty strings if no
    /// row exists.
    /// </summary>
    public string GetRoleAttr(int id, out string head)
    {
        string result = string.Empty;
        head = string.Empty;
        if (id > 0 && id <= 15)
        {
            switch (id)
            {
                case 1:
                    result = Localization.Get("ZhuZhuXia");
                    head = "stroy_img_zzx";
                    break;
                case 2:
                    result = Localization.Get("ChaoRenQiang");
                    head = "stroy_img_crq";
                    break;
                case 3:
                    result = Localization.Get("FeiFeiGongZhu");
                    head = "stroy_img_ff";
                    break;
                case 4:
                    result = Localization.Get("XiaoDaiDai");
                    head = "stroy_img_xdd";
                    break;
                case 5:
                    result = Localization.Get("BoBi");
                    head = "stroy_img_bobi";
                    break;
                case 11:
                    result = Localization.Get("tiequanhu");
                    // Id 11 uses a different name key in type-3 levels but keeps the same head
                    // image.
                    if (this.mLevelTable.type == 3)
                    {
                        result = Localization.Get("tieyahu");
                    }
                    head = "stroy_img_tqh";
                    break;
                case 12:
                    result = Localization.Get("shijiaxiong");
                    head = "stroy_img_crq";
                    break;
                case 13:
                    result = Localization.Get("huoyanhe");
                    head = "stroy_img_ff";
                    break;
                case 14:
                    result = Localization.Get("bingfenglu");
                    head = "stroy_img_xdd";
                    break;
                case 15:
                    result = Localization.Get("shenmuyuan");
                    head = "stroy_img_bobi";
                    break;
            }
        }
        else
        {
            ModelResTable modelResTable = TableManager.GetTableData((int)TableID.ModelResTableID, (long)id) as ModelResTable;
            if (modelResTable != null)
            {
                result = modelResTable.Name;
                head = modelResTable.Icon;
            }
        }
        return result;
    }

    /// <summary>
    /// Rebuilds mAllAnims from every loaded story; Clear drops the dictionary entries only and does
    /// not destroy objects already under StoryRoot.
    /// </summary>
    public void GetAllStoryRole()
    {
        this.mAllAnims.Clear();
        if (this.mBeforeStory != null)
        {
            this.AddRoleStory(this.mBeforeStory);
        }
        if (this.mAfterStory != null)
        {
            this.AddRoleStory(this.mAfterStory);
        }
        if (this.mBossStory != null)
        {
            this.AddRoleStory(this.mBossStory);
        }
        foreach (StoryData current in this.mTriggerStory.Values)
        {
            this.AddRoleStory(current);
        }
    }

    private void AddRoleStory(StoryData sd)
    {
        for (int i = 0; i < sd.Dialogs.Count; i++)
        {
            StoryDialogAttr storyDialogAttr = sd.Dialogs[i];
            for (int j = 0; j < storyDialogAttr.BeforeAnims.Count; j++)
            {
                this.addRoleList(storyDialogAttr.BeforeAnims[j]);
            }
            for (int k = 0; k < storyDialogAttr.AfterAnims.Count; k++)
            {
                this.addRoleList(storyDialogAttr.AfterAnims[k]);
            }
        }
    }

    /// <summary>
    /// Non-positive ids mean no actor, and ids already in mAllAnims are skipped, so each actor is
    /// built once even when several stories share it.
    /// </summary>
    private void addRoleList(StoryAnimAttr animAttr)
    {
        if (animAttr.AnimID <= 0)
        {
            return;
        }
        if (this.mAllAnims.ContainsKey(animAttr.AnimID))
        {
            return;
        }
        GameObject value = this.InitAnimGameObject(animAttr.AnimID);
        if (value != null)
        {
            this.mAllAnims[animAttr.AnimID] = value;
        }
    }

    /// <summary>
    /// Returns null for ids that were never built, including camera ids.
    /// </summary>
    public GameObject GetAnimGameObject(int id)
    {
        GameObject result;
        if (this.mAllAnims.TryGetValue(id, out result))
        {
            return result;
        }
        return null;
    }
}
