/*
 * Handles the panel inside the strength window that points the player to the next VIP level. Open
 * shows the panel and fills both labels. The update button closes the strength window and the
 * battle prompt, then opens window 3008 on the VIP shop page, while the close button only closes
 * the strength window.
 */
using UnityEngine;

public class StrengthUpdatePanel : MonoBehaviour
{
    public GameObject CloseBtn;
    public GameObject UpdateBtn;
    public UILabel TipLabel;
    public UILabel BuyLabel;

    void Awake()
    {
        UIEventListener.Get(UpdateBtn).onClick += UpdateBtnClick;
        UIEventListener.Get(CloseBtn).onClick += CloseBtnClick;
    }

    void Init()
    {
        int level = Player.Instance.VipLevel;
        // Both texts are formatted with VipLevel + 1, so a player at VIP 2 sees 3.
        TipLabel.text = string.Format(Localization.Get("Strength_Update_Tip"), level + 1);
        BuyLabel.text = string.Format(Localization.Get("Strength_Update_Buy"), level + 1);
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        Init();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void UpdateBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, this.transform);
        Singleton<StrengthManager>.Instance.CloseWindow();
        Singleton<LevelManager>.Instance.CloseGoToBattle();
        WindowManager.OpenWindow(3008, new object[] { ShopPage.VipPage });
    }

    void CloseBtnClick(GameObject go)
    {
        AudioManager.PlaySound(AudioEnum.Button, this.transform);
        Singleton<StrengthManager>.Instance.CloseWindow();
    }
}
