/*
 * The settings window wires its music and sound toggles to AudioManager's enabled flags and fills
 * in static labels when it wakes. Flipping a toggle writes straight through to PlayerPrefs via
 * AudioManager.
 */
using UnityEngine;

public class SettingWin : WindowBase
{
    public UILabel LabelVersion;
    public UILabel LabelPhone;
    public UILabel LabelQQ;
    public GameObject LabelQQDes;
    public UIToggle ToggleMusic;
    public UIToggle ToggleSound;
    public GameObject MoreGame;

    public static string Phone = "4000000000";
    protected override void Awake()
    {
        base.Awake();

        // Initialisation runs in Awake, after base.Awake, so the labels and toggle handlers are
        // ready before the window is opened.
        WindowInit();
    }

    /// <summary>
    /// 设置弹板初始化
    /// </summary>
    private void WindowInit()
    {
        if (MoreGame != null)
        {
            UIEventListener.Get(MoreGame).onClick = MoreBtnClick;
        }        
        // If setting a toggle's value below raises onChange, the handler only writes back the
        // value just read from AudioManager, and its setters ignore unchanged values.
        EventDelegate.Add(ToggleMusic.onChange, OnToggleMusicValueChange);
        EventDelegate.Add(ToggleSound.onChange, OnToggleSoundValueChange);
        LabelVersion.text = "1.8";
        LabelPhone.text = Phone;
        LabelQQ.text = "100000000";
        // The toggles start from the stored settings, so the window reflects the last saved
        // choice.
        ToggleMusic.value = AudioManager.MusicEnabled;
        ToggleSound.value = AudioManager.SoundEnabled;
    }

    /// <summary>
    /// 音乐音量值改变
    /// </summary>
    private void OnToggleMusicValueChange()
    {
        AudioManager.MusicEnabled = ToggleMusic.value;
    }

    /// <summary>
    /// 音效音量值改变
    /// </summary>
    private void OnToggleSoundValueChange()
    {
        AudioManager.SoundEnabled = ToggleSound.value;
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
    }
    public override void OnClose()
    {
        base.OnClose();
    }
    
    private void MoreBtnClick(GameObject go)
    {
        // The click sound is played at the parent transform, so its temporary audio object is
        // attached under the parent instead of this window.
        AudioManager.PlaySound(AudioEnum.Button, transform.parent);
        Singleton<SDKManager>.Instance.moreGame();
    }
    void Update()
    {
       
    }
}
