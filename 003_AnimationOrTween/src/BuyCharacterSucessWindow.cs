using UnityEngine;

/// <summary>
/// Window 14: shows the hero just unlocked; args[0] is its job id.
/// </summary>
public class BuyCharacterSucessWindow : WindowBase
{
    public UISprite HeadSprite;
    public UILabel NameLabel;

    public override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        int job = (int)args[0];
        HeadSprite.spriteName = CommonMethodMgr.GetSquareHeadSprite(job, 1);
        NameLabel.text = Player.Instance.GetSpecificHero(job).CharacterAttribute.CharacterName;
    }
}
