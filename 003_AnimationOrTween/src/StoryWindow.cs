/*
 * A story dialogue screen that registers itself with StoryManager and is driven by it. Left and
 * right dialog panels each show a head, a name and text. A window-sized collider turns a click
 * into a request for the next dialog, and a block of five fading labels shows long text. Clicks
 * stay off after opening until SetClick(true) is called. ShowGuideEndLong swaps the long labels to
 * ending text and replays their alpha fades from the start.
 */
using UnityEngine;

public class StoryWindow : WindowBase
{
    public StoryDialogPanel LeftPanel;

    public StoryDialogPanel RightPanel;

    public GameObject LongLong;

    public UILabel LongLabel1;

    public UILabel LongLabel2;

    public UILabel LongLabel3;

    public UILabel LongLabel4;

    public UILabel LongLabel5;

    private BoxCollider boxCollider;

    private TweenAlpha label1Tween;

    private TweenAlpha label2Tween;

    private TweenAlpha label3Tween;

    private TweenAlpha label4Tween;

    private TweenAlpha label5Tween;

    protected override void Awake()
    {
        base.Awake();
        // Registering here gives StoryManager the instance whose Show, Hide and SetClick methods
        // it calls.
        Singleton<StoryManager>.Instance.SetWindow(this);
        // The collider is added at runtime and sized 1200 by 700 with no depth, so it covers the
        // window. NGUI's UICamera sends OnClick to the object it hits, and SetClick switches this
        // collider on and off.
        this.boxCollider = base.gameObject.AddComponent<BoxCollider>();
        this.boxCollider.size = new Vector3(1200f, 700f, 0f);
        // Each long label must carry a TweenAlpha, because ResetTween and PlayTween call into all
        // five of these without checks.
        this.label1Tween = this.LongLabel1.GetComponent<TweenAlpha>();
        this.label2Tween = this.LongLabel2.GetComponent<TweenAlpha>();
        this.label3Tween = this.LongLabel3.GetComponent<TweenAlpha>();
        this.label4Tween = this.LongLabel4.GetComponent<TweenAlpha>();
        this.label5Tween = this.LongLabel5.GetComponent<TweenAlpha>();
        this.LongLabel1.text = Localization.Get("Stroy_Label_1");
        this.LongLabel2.text = Localization.Get("Stroy_Label_2");
        this.LongLabel3.text = Localization.Get("Stroy_Label_3");
        this.LongLabel4.text = Localization.Get("Stroy_Label_4");
        // The fifth label starts empty; only ShowGuideEndLong gives it text.
        this.LongLabel5.text = string.Empty;
        base.IsPlayOpenSound = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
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
        base.OnOpen(args);
        // Opening always leaves clicks off, so the story cannot be advanced until something
        // enables the collider again.
        this.SetClick(false);
        this.LeftPanel.Hide();
        this.RightPanel.Hide();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void OnClick()
    {
        // One click moves the story one dialog step forward.
        Singleton<StoryManager>.Instance.GoNextDialog();
    }

    public void SetClick(bool enable)
    {
        this.boxCollider.enabled = enable;
    }

    public void ShowLeftPanel(string head, string name, string context)
    {
        this.LeftPanel.Show(head, name, context);
    }

    public void ShowRightPanel(string head, string name, string context)
    {
        this.RightPanel.Show(head, name, context);
    }

    public void ShowLongLong(bool active)
    {
        this.LongLong.SetActive(active);
    }

    public void HidePanel()
    {
        this.LeftPanel.Hide();
        this.RightPanel.Hide();
    }

    private void ResetTween()
    {
        // ResetToBeginning rewinds each fade to its start value, so a later Play runs the whole
        // fade again.
        this.label1Tween.ResetToBeginning();
        this.label2Tween.ResetToBeginning();
        this.label3Tween.ResetToBeginning();
        this.label4Tween.ResetToBeginning();
        this.label5Tween.ResetToBeginning();
    }

    private void PlayTween()
    {
        this.label1Tween.Play();
        this.label2Tween.Play();
        this.label3Tween.Play();
        this.label4Tween.Play();
        this.label5Tween.Play();
    }

    public void ShowGuideEndLong()
    {
        // The rewind comes before the text change, so the new text starts at the fade's start
        // alpha and not where the last fade ended.
        this.ResetTween();
        this.LongLabel1.text = Localization.Get("Story_End_Label_1");
        this.LongLabel2.text = Localization.Get("Story_End_Label_2");
        this.LongLabel3.text = Localization.Get("Story_End_Label_3");
        this.LongLabel4.text = Localization.Get("Story_End_Label_4");
        this.LongLabel5.text = Localization.Get("Story_End_Label_5");
        this.PlayTween();
    }
}
