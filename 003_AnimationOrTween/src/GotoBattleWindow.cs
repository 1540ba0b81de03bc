using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Window 3012, opened by the main window's go-to-battle button: it shows the heads of the battle
/// lineup (slots 1..3) and clears that button's new-hero red dot.
/// </summary>
public class GotoBattleWindow : WindowBase
{
    public List<UISprite> Heads = new List<UISprite>();

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        Singleton<MainWindowManager>.Instance.CloseGotoBattleRed();
        for (int i = 0; i < Heads.Count; i++)
        {
            Hero hero = Player.Instance.GetCurSequenceBattleCharacter(i + 1);
            Heads[i].spriteName = hero != null ? CommonMethodMgr.GetSquareHeadSprite(hero.JobID, 1) : string.Empty;
        }
    }
}
