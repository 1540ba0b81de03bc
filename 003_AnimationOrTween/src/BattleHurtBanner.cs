/*
 * Draws one row of the damage summary: a hero's head, index and name, the damage dealt as an
 * integer, and that damage as a share of the team total, both as a two-decimal percentage and as
 * the fill of a bar. Open stores the values and redraws at once, so calling it again replaces the
 * row.
 */
using UnityEngine;

public class BattleHurtBanner : MonoBehaviour {
    public UISprite Head;
    public UISprite BarSprite;
    public UILabel Name;
    public UILabel HurtNum;
    public UILabel HurtPercent;
    public int Index;

    private Hero mHero;
    private float mTotal;
    private float mSelfHurt;

    public void Open(Hero hero, float total, float selfHurt = 0f)
    {
        gameObject.SetActive(true);
        mHero = hero;
        mTotal = total;
        mSelfHurt = selfHurt;
        InitWindow();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void InitWindow()
    {
        Head.spriteName = CommonMethodMgr.GetSquareHeadSprite(mHero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_JOB), 1);
        // Index is set on the component, not by Open, so the rank number shown comes from the
        // banner's place in the list.
        Name.text = Index + "." + mHero.CharacterAttribute.CharacterName;
        HurtNum.text = ((int)mSelfHurt).ToString();
        // The share is a 0 to 1 fraction: 250 of a 1000 total gives 0.25, shown as 25.00% and as a
        // quarter-filled bar.
        var percent = mSelfHurt / mTotal;
        var str = percent * 100;
        HurtPercent.text = str.ToString("f2") + "%";
        BarSprite.fillAmount = percent;
        
    }

}
