/*
 * Handles the window that holds the update, buy and use panels and registers itself with
 * StrengthManager on Awake. OnOpen hides all three panels, then hands over to StrengthManager.
 * Each Open method hides the other two panels before showing its own, so after any of these calls
 * only one panel is active.
 */
using UnityEngine;

public class StrengthWindow : WindowBase
{
    public StrengthUpdatePanel UpdatePanel;
    public StrengthBuyPanel BuyPanel;
    public StrengthUsePanel UsePanel;

    protected override void Awake()
    {
        base.Awake();
        Singleton<StrengthManager>.Instance.SetWindow(this);
    }

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdatePanel.Hide();
        BuyPanel.Hide();
        UsePanel.Hide();
        Singleton<StrengthManager>.Instance.OpenWindow();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void OpenUsePanel()
    {
        UpdatePanel.Hide();
        BuyPanel.Hide();
        UsePanel.Open();
    }

    public void OpenBuyPanel()
    {
        UpdatePanel.Hide();
        UsePanel.Hide();
        BuyPanel.Open();
    }

    public void OpenUpdatePanel()
    {
        BuyPanel.Hide();
        UsePanel.Hide();
        UpdatePanel.Open();
    }
}
