/*
 * Runs one step of a tutorial guide at a time on top of other windows. Active takes a GuideTable
 * row and optional UIButtonData, clears any previous step and calls init. init finds the target
 * button by its path under the UIRoot, frames it with ClipCube and corner markers, and places an
 * arrow. Then, by guideType, it clones the button, sets up a drag or slide hint, or opens a
 * four-piece mask around it. Input on a clone is forwarded to the real button's NGUI listeners. A
 * click, a press release or, for some types, a tap on the overlay after a short delay calls
 * Finish, which closes the window or keeps an overlay and broadcasts 204 with the step's seqNo;
 * Active broadcasts 203 when a step starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class GuideUI : WindowBase
{
    public GameObject Mask;
    public GameObject Blank;
    public GameObject Panel;
    public GameObject ClipCube;
    public UISprite ContentBg;
    public UISprite MihuImg;
    public UISprite TitleBg;
    public UILabel Title;
    public UILabel Content;
    public UIWidget ArrawContainer;
    public UISprite Arraw;
    public GameObject PrimeBtn;

    public List<GameObject> Conners = null;
    public List<GameObject> ContentPos = null;

    public List<GameObject> Masks;

    public UISprite FingerDrag;
    public UISprite LightDrag;

    public UISprite LightJoyStick;

    public UISprite FingerSlide;

    /// <summary>
    /// Seconds after Active before a tap on Mask or Blank can finish a step; Update counts them in
    /// unscaled time.
    /// </summary>
    private const float TOUCH_DELAY = 0.8f;
    
    private const float TWEEN_ALPHA_DT = 1.0f;

    private GuideTable m_table;
    private UIButtonData m_buttonData;
    private UIRoot mRoot = null;
    /// <summary>
    /// Copy of PrimeBtn shown above the overlay; this window owns it and clear destroys it.
    /// </summary>
    private GameObject mClone = null;
    /// <summary>
    /// mTouchEnable and mTimer are reset by Active and advanced by Update.
    /// </summary>
    private bool mTouchEnable;
    private float mTimer;

    protected override void Awake()
    {
        SortType = WindowSortType.AlwaysTop;
        base.Awake();
        WindowInit();
    }

    private void WindowInit()
    {
        // mRoot is where getObject starts its path lookup; OnOpen looks it up again if it is still
        // null.
        mRoot = NGUITools.FindInParents<UIRoot>(this.gameObject);
        UIEventListener.Get(Mask).onClick = onMaskClick;
        UIEventListener.Get(Blank).onClick = onMaskClick;
    }

    private void onMaskClick(GameObject obj)
    {
        // With no active step the tap does nothing. Only guideTypes 2, 3 and 4 finish on a tap
        // outside the target, and only once TOUCH_DELAY has passed since Active.
        if (m_table == null)
            return;
        if (!mTouchEnable)
            return;
        if (m_table.guideType == 2 || m_table.guideType == 4 || m_table.guideType == 3)
            Finish();
    }

    IEnumerator initContent()
    {
        // Text and frame position are applied one frame after init. FramePos 0 keeps ContentBg
        // hidden, and any other value N uses ContentPos[N-1], so FramePos 1 takes ContentPos[0].
        yield return 0;
        Content.text = m_table.Content;
        if (m_table.FramePos == 0)
        {
            ContentBg.gameObject.SetActive(false);
        }
        else
        {
            ContentBg.gameObject.SetActive(true);
            ContentBg.transform.localPosition = ContentPos[m_table.FramePos-1].transform.localPosition;
        }
    }

    private void init()
    {
        // Resets the overlay pieces to a base state before the guideType branch turns on the ones
        // it needs; m_table must already be set by Active.
        Blank.SetActive(true);
        setMasksActive(false);
        FingerDrag.gameObject.SetActive(false);
        LightJoyStick.gameObject.SetActive(false);
        // This comes after setMasksActive(false), which turned Mask on, so isMask decides Mask's
        // final state.
        Mask.SetActive(m_table.isMask == 1);
        ContentBg.gameObject.SetActive(false);
        StartCoroutine(initContent());

        // Finish hides Panel when it keeps an overlay, so the next step turns it back on here.
        if (!Panel.activeSelf)
        {
            Panel.SetActive(true);
            Panel.GetComponent<UIPanel>().alpha = 255;
        }

        if (m_buttonData != null)//有按钮的才处理
        {
            PrimeBtn = getObject(m_buttonData.BtnPath);
            if (PrimeBtn != null)
            {
                // The target must carry a BoxCollider. Its size, cut to int, overwrites ButtonLen
                // and ButtonHight in the object passed to Active; a 120.7 by 60.2 collider gives
                // 120 and 60.
                BoxCollider bc = PrimeBtn.GetComponent<BoxCollider>();
                this.m_buttonData.ButtonLen = (int)bc.size.x;
                this.m_buttonData.ButtonHight = (int)bc.size.y;
                // initClipCube must run first: initArrow reads ClipCube's position, and
                // setMasksActive in initHole and initSlide reads the corner positions it sets.
                initClipCube();
                initArrow();
                // Types 1 and 2 clone the button, 6 sets up a drag, 7 opens the four-piece mask
                // and 5 the slide hint. Other types, such as 3 and 4, get only the frame and
                // arrow.
                if (m_table.guideType == 1 || m_table.guideType == 2)
                {
                    initButton();
                }
                else if (m_table.guideType == 6)
                {
                    initDrag();
                }
                else if (m_table.guideType == 7)
                {
                    initHole();
                }
                else if (m_table.guideType == 5)
                {
                    initSlide();
                }
            }
        }
        else //无按钮的处理
        {
            // Without button data there is nothing to point at, so the arrow, the frame and the
            // four corners are hidden; Conners needs at least four entries.
            ArrawContainer.gameObject.SetActive(false);
            ClipCube.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                Conners[i].SetActive(false);
            }
        }
    }

    private void initClipCube()
    {
        // Moves ClipCube onto the collider's centre at z -1 and scales it to the button size. It
        // then places the four corners 4 units in from each edge, with positions floored. With
        // ClipCube at (100, 50), ButtonLen 200 and ButtonHight 80, corner 0 goes to (4, 86), 1 to
        // (196, 86), 2 to (196, 14) and 3 to (4, 14). ButtonLen / 2 is integer division, so an odd
        // 201 gives 100.
        ClipCube.SetActive(m_table.isMask == 1);
        BoxCollider bc = this.PrimeBtn.GetComponent<BoxCollider>();
        ClipCube.transform.position = this.PrimeBtn.transform.position;
        // The collider centre is added after the world position is copied, so ClipCube sits on the
        // collider rather than on the button's pivot.
        ClipCube.transform.localPosition = new Vector3(ClipCube.transform.localPosition.x + bc.center.x, ClipCube.transform.localPosition.y + bc.center.y, -1);
        ClipCube.transform.localScale = new Vector3(m_buttonData.ButtonLen, m_buttonData.ButtonHight, 0);
        for (int i = 0; i < 4; i++)
        {
            Conners[i].SetActive(true);
        }
        int cornerSize = 4;
        Conners[0].transform.localPosition = new Vector3(Mathf.Floor( ClipCube.transform.localPosition.x - m_buttonData.ButtonLen / 2 + cornerSize), Mathf.Floor(ClipCube.transform.localPosition.y + m_buttonData.ButtonHight / 2 - cornerSize), 0);
        Conners[1].transform.localPosition = new Vector3(Mathf.Floor(ClipCube.transform.localPosition.x + m_buttonData.ButtonLen / 2 - cornerSize), Mathf.Floor(ClipCube.transform.localPosition.y + m_buttonData.ButtonHight / 2 - cornerSize), 0);
        Conners[2].transform.localPosition = new Vector3(Mathf.Floor(ClipCube.transform.localPosition.x + m_buttonData.ButtonLen / 2 - cornerSize), Mathf.Floor(ClipCube.transform.localPosition.y - m_buttonData.ButtonHight / 2 + cornerSize), 0);
        Conners[3].transform.localPosition = new Vector3(Mathf.Floor(ClipCube.transform.localPosition.x - m_buttonData.ButtonLen / 2 + cornerSize), Mathf.Floor(ClipCube.transform.localPosition.y - m_buttonData.ButtonHight / 2 + cornerSize), 0);

    }

    private void initButton()
    {
        // Clones the target under this window at the same world position and scale on the
        // OutOfBlur layer and routes its clicks to onClick. The clone gets a fresh UIPanel at
        // depth 101 in place of any panel it carried. Guide 14 forces the clone's sprite to white
        // and its collider on; guide 17 asks LevelManager to hide the award effect.
        this.mClone = Instantiate(this.PrimeBtn) as GameObject;
        this.mClone.transform.parent = this.transform;
        this.mClone.transform.position = this.PrimeBtn.transform.position;
        this.mClone.transform.localScale = this.PrimeBtn.transform.localScale;
        this.mClone.layer = LayerMask.NameToLayer("OutOfBlur");
        UIEventListener.Get(mClone).onClick = onClick;
        UIPanel up = this.mClone.GetComponent<UIPanel>();
        if (up != null)
        {
            Destroy(up);
        }
        this.mClone.AddComponent<UIPanel>().depth = 101;
        if (m_table.guideID == 14)
        {
            mClone.GetComponent<UISprite>().color = Color.white;
            mClone.GetComponent<BoxCollider>().enabled = true;
        }
        else if (m_table.guideID == 17)
        {
            Singleton<LevelManager>.Instance.ShowAwardEffect(false);
        }
    }

    private void initArrow()
    {
        // Places the arrow 100 units beyond the frame edge chosen by arrowPos and turns it: 1
        // above (rotated -90), 2 below (90), 3 left (0), 4 right (180). 0 or any other value hides
        // it. For arrowPos 1, with ClipCube at y 50 and ButtonHight 80, the arrow sits at y 190.
        if(m_table.arrowPos == 0)
        {
            ArrawContainer.gameObject.SetActive(false);
        }
        else
        {
            ArrawContainer.gameObject.SetActive(true);
            if(m_table.arrowPos == 1)
            {
                ArrawContainer.transform.localPosition = new Vector3(ClipCube.transform.localPosition.x , ClipCube.transform.localPosition.y + m_buttonData.ButtonHight / 2 + 100, 0);
                ArrawContainer.transform.localRotation = Quaternion.Euler(0f, 0f, -90);
            }
            else if (m_table.arrowPos == 2)
            {
                ArrawContainer.transform.localPosition = new Vector3(ClipCube.transform.localPosition.x , ClipCube.transform.localPosition.y - m_buttonData.ButtonHight / 2 - 100, 0);
                ArrawContainer.transform.localRotation = Quaternion.Euler(0f, 0f, 90);
            }
            else if (m_table.arrowPos == 3)
            {
                ArrawContainer.transform.localPosition = new Vector3(ClipCube.transform.localPosition.x - m_buttonData.ButtonLen / 2 - 100, ClipCube.transform.localPosition.y, 0);
                ArrawContainer.transform.localRotation = Quaternion.Euler(0f, 0f, 0);
            }
            else if(m_table.arrowPos == 4)
            {
                ArrawContainer.transform.localPosition = new Vector3(ClipCube.transform.localPosition.x + m_buttonData.ButtonLen / 2 + 100, ClipCube.transform.localPosition.y, 0);
                ArrawContainer.transform.localRotation = Quaternion.Euler(0f, 0f, 180);
            }
            else //实际上不应该走到这里的
            {
                ArrawContainer.gameObject.SetActive(false);
            }
        }
    }

    private void initDrag()
    {
        // Like initButton, except the clone keeps z at 0 and the target's name, and forwards press
        // and drag instead of click. Its panel starts at depth 101 with RenderQueue.StartAt, and
        // FingerDrag is then shown and animated.
        this.mClone = Instantiate(this.PrimeBtn) as GameObject;
        this.mClone.transform.parent = this.transform;
        this.mClone.transform.position = this.PrimeBtn.transform.position;
        this.mClone.transform.localPosition = new Vector3(this.mClone.transform.localPosition.x, this.mClone.transform.localPosition.y, 0);
        this.mClone.transform.localScale = this.PrimeBtn.transform.localScale;
        this.mClone.name = this.PrimeBtn.name;
        this.mClone.layer = LayerMask.NameToLayer("OutOfBlur");
        UIEventListener.Get(mClone).onPress = onPress;
        UIEventListener.Get(mClone).onDrag = onDrag;
        UIPanel uip=this.mClone.AddComponent<UIPanel>();
        uip.depth = 101;
        uip.renderQueue = UIPanel.RenderQueue.StartAt;
        FingerDrag.gameObject.SetActive(true);
        PlayDragFinger();
    }

    private void initHole()
    {
        this.setMasksActive(true);
    }

    private void initSlide()
    {
        // Opens the mask, shows LightJoyStick on the frame's position with z forced to 0, and
        // restarts the FingerSlide tween.
        this.setMasksActive(true);
        LightJoyStick.gameObject.SetActive(true);
        PlaySliderFinger();
        LightJoyStick.transform.localPosition = ClipCube.transform.localPosition;
        Vector3 pos = LightJoyStick.transform.localPosition;
        LightJoyStick.transform.localPosition = new Vector3(pos.x, pos.y, 0);
    }

    public static int ToEven(int n)
    {
        // Rounds an odd integer one step down and leaves even ones as they are: 7 gives 6, -3
        // gives -4, 4 stays 4. Both remainders are tested because C# gives -1 for odd negative
        // numbers.
        if (n % 2 == 1 || n % 2 == -1)
        {
            //n为奇数 
            return n - 1;
        }
        return n;
    }

    private void setMasksActive(bool active)
    {
        // Switches between the full-screen overlay (Mask, Blank, ClipCube) and the four Masks
        // pieces; one set is on whenever the other is off.
        this.Mask.SetActive(!active);
        Blank.SetActive(!active);
        ClipCube.SetActive(!active);
        foreach (GameObject go in this.Masks)
        {
            go.SetActive(active);
        }
        float offsetX = 750;
        float offsetY = 320;
        // Each piece is offset from one frame corner by 750 horizontally and 320 vertically, with
        // signs that differ per piece, then snapped to even values. Corner 0 at (4, 86) puts
        // Masks[0] at (ToEven(-746), ToEven(-234)), which is (-746, -234). Corner positions must
        // already be set by initClipCube.
        if (active)
        {
            Vector3 pos = Conners[0].transform.localPosition;
            Masks[0].transform.localPosition = new Vector3(ToEven((int)(pos.x - offsetX)), ToEven((int)(pos.y - offsetY)), 0);
            pos = Conners[1].transform.localPosition;
            Masks[1].transform.localPosition = new Vector3(ToEven((int)(pos.x - offsetX)), ToEven((int)(pos.y + offsetY)), 0);
            pos = Conners[2].transform.localPosition;
            Masks[2].transform.localPosition = new Vector3(ToEven((int)(pos.x + offsetX)), ToEven((int)(pos.y + offsetY)), 0);
            pos = Conners[3].transform.localPosition;
            Masks[3].transform.localPosition = new Vector3(ToEven((int)(pos.x + offsetX)), ToEven((int)(pos.y - offsetY)), 0);
        }
        Vector3 contentPos = this.ContentBg.transform.localPosition;
        // ContentBg moves to z -1 while the mask pieces are shown and back to 0 otherwise.
        ContentBg.transform.localPosition = new Vector3(contentPos.x, contentPos.y, active ? -1 : 0);
    }

    private void onClick(GameObject go)
    {
        // Calls the real button's own click handler with the real button as sender, as if it had
        // been clicked. The step ends even when no handler is set.
        UIEventListener.VoidDelegate vd = UIEventListener.Get(this.PrimeBtn).onClick;
        if (vd != null)
        {
            vd(this.PrimeBtn);
        }
        Finish();
    }

    private void onPress(GameObject go,bool isPress)
    {
        // Any press or release on the clone hides the overlay and stops the finger hint, then
        // forwards to the real button's press handler. The step ends on release only when that
        // handler exists.
        Mask.SetActive(false);
        Blank.SetActive(false);
        Panel.SetActive(false);
        FingerDrag.gameObject.SetActive(false);
        this.CancelInvoke("fingerPressAni");
        this.CancelInvoke("DragFingerFinish");
        UIEventListener.BoolDelegate bd = UIEventListener.Get(this.PrimeBtn).onPress;
        if (bd != null)
        {
            bd(this.PrimeBtn, isPress);
            if (!isPress)
                Finish();
        }
    }

    private void onDrag(GameObject go,Vector2 delta)
    {
        // Forwards each drag delta to the real button's drag handler, if one is set.
        UIEventListener.VectorDelegate vd = UIEventListener.Get(this.PrimeBtn).onDrag;
        if (vd != null)
        {
            vd(this.PrimeBtn, delta);
        }
    }

    /** 获取路径对应的节点 */
    private GameObject getObject(string path)
    {
        // Splits the path on '/' and walks it from mRoot. The first segment is never searched:
        // lookup starts at mRoot's transform and resolves segments 1 onward as children in turn.
        // For "UIRoot/Main/Btn" it finds Main under the root, then Btn under Main. A path with no
        // '/' returns mRoot's own object. A missing middle node logs an error; a missing last node
        // returns null with no log.
        List<string> nodes = new List<string>();
        string tmpPath = path;
        while (Regex.IsMatch(tmpPath, @"\/"))
        {
            Match m = Regex.Match(tmpPath, @"\/");
            string node = tmpPath.Substring(0, m.Index);
            nodes.Add(node);
            tmpPath = tmpPath.Substring(m.Index + 1, tmpPath.Length - m.Index - 1);
        }
        nodes.Add(tmpPath);//最后一个节点
        Transform findPath = this.mRoot.transform;
        for (int i = 1; i < nodes.Count; ++i)
        {
            if (findPath != null)
            {
                findPath = findPath.FindChild(nodes[i]);
            }
            else
            {
                Debug.LogError("Transform Not Founded");
                return null;
            }
        }

        return findPath != null ? findPath.gameObject : null;
    }
    public override void OnActive()
    {
        base.OnActive();
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    public override void OnOpen(params object[] args)
    {
        // Expects args[0] as a GuideTable and args[1] as UIButtonData; a null args[1] gives the
        // no-button layout in init.
        base.OnOpen(args);
        if (mRoot == null)
        {
            mRoot = NGUITools.FindInParents<UIRoot>(this.gameObject);
        }
        Active((GuideTable)args[0], (UIButtonData)args[1]);
    }

    /** 某一步骤结束 **/
    public void Finish(int def = 0) 
    {
        LightJoyStick.gameObject.SetActive(false);
        // seqNo is read before clear, which sets m_table to null; m_table must be set on entry.
        // With isMask and isKeepMask both 1 the mask stays up; with isKeepUnTouch 1 only Blank
        // stays, and its taps then do nothing because m_table is null. Otherwise the window
        // closes. Either keep branch leaves the window open with no step.
        int curTableID = m_table.seqNo;
        if (m_table.isMask == 1 && m_table.isKeepMask == 1) // 遮罩引导完成之后 保留遮罩
        {
            Mask.SetActive(true);
            Panel.SetActive(false);
            clear();
        }else if (m_table.isKeepUnTouch == 1)//引导图片完成之后 触摸无效
        {
            Mask.SetActive(false);
            Panel.SetActive(false);
            Blank.SetActive(true);
            clear();
        }
        else
        {
            this.Close();
        }
        SendMsgDone(curTableID);
    }

    /** 该引导是否完成 */
    public bool IsFinish()
    {
        // True before the first Active and after clear, which Finish's keep branches and OnClose
        // call.
        return null == m_table;
    }

    private void clear()
    {
        // Only the clone is destroyed; the real button is left as it is, and only this window's
        // references to it and to the step data are dropped.
        if (mClone != null)
        {
            Destroy(mClone);
            mClone = null;
        }
        PrimeBtn = null;
        m_table = null;
        m_buttonData = null;
    }

    /** 开始引导*/
    public void Active(GuideTable table, UIButtonData buttonData)
    {
        this.transform.localPosition = new Vector3(0, 0, 810);
        this.GetComponent<UIPanel>().depth = 1000;
        // Any clone from the previous step is destroyed before the new data is stored.
        this.clear();
        m_table = table;
        m_buttonData = buttonData;
        init();
        // The touch delay restarts after init, so overlay taps are ignored for TOUCH_DELAY seconds
        // of each step.
        mTouchEnable = false;
        mTimer = 0;
        Messenger.Broadcast<int>(203u, m_table.seqNo);
    }

    private void Update()
    {
        // Unscaled time lets the delay pass while the game's time scale is 0.
        mTimer += Time.unscaledDeltaTime;
        if (mTimer >= TOUCH_DELAY)
        {
            mTouchEnable = true;
        }
    }

    public override void OnClose()
    {
        this.clear();
        base.OnClose();
    }

    private void SendMsgDone(int seqNo)
    {
        Messenger.Broadcast<int>(204u, seqNo);
    }

    public void PlayDragFinger()
    {
        TweenPosition tween = FingerDrag.GetComponent<TweenPosition>();
        // && binds tighter than ||. For guide 9, steps 6 and 7 pick the left and right paths; for
        // other guides, steps 4 and 5 do. Any other step keeps the tween's current from and to.
        if (m_table.guideID != 9 && m_table.seqNo == 4 || m_table.guideID == 9 && m_table.seqNo == 6)
        {//向左拼
            tween.from = new Vector3(-126, 92, -900);
            tween.to = new Vector3(28, -49, -900);
        }
        if (m_table.guideID != 9 && m_table.seqNo == 5 || m_table.guideID == 9 && m_table.seqNo == 7)
        {//向右拼
            tween.from = new Vector3(-126, 0, -900);
            tween.to = new Vector3(150, -49, -900);
        }
        // The play, reset, play sequence starts the tween again from its beginning.
        tween.PlayForward();
        tween.ResetToBeginning();
        tween.PlayForward();
        // Cancelling first keeps repeated calls from stacking extra repeats. The sprite switches
        // to the released image at 0, 1.5, 3.0 and 4.5 s and to the pressed image at 0.1 and 3.1
        // s. The press therefore shows from 0.1 to 1.5 s and again from 3.1 to 4.5 s.
        this.CancelInvoke("fingerPressAni");
        this.CancelInvoke("DragFingerFinish");
        InvokeRepeating("fingerPressAni", 0.1f, 3f);
        InvokeRepeating("DragFingerFinish", 0f, 1.5f);
    }

    public void PlaySliderFinger()
    {
        TweenPosition tween = FingerSlide.GetComponent<TweenPosition>();
        tween.PlayForward();
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    private void fingerPressAni()
    {
        // Shows the pressed finger sprite and restarts LightDrag's scale and alpha tweens;
        // PlayDragFinger calls it on a 3 s timer.
        FingerDrag.spriteName = "learner_img_06";
        TweenScale ts = LightDrag.GetComponent<TweenScale>();
        ts.PlayForward();
        ts.ResetToBeginning();
        ts.PlayForward();
        TweenAlpha ta = LightDrag.GetComponent<TweenAlpha>();
        ts.PlayForward();
        ta.ResetToBeginning();
        ta.PlayForward();
    }

    public void DragFingerFinish()
    {
        // Switches back to the released finger sprite every 1.5 s until onPress or a new
        // PlayDragFinger cancels the timer.
        FingerDrag.spriteName = "learner_img_05";
        
        
    }
}
