/*
 * Manages a hero-switch panel with three portrait slots. Awake finds each slot's child widgets by
 * name, stores them in lists indexed like Heros, and hooks up the click handlers. DataInit and
 * HerosRest fill the slots from the battle order and store each hero's JobID as the slot
 * GameObject's name. HeadsClick reads that name back to find the hero and request a switch, and
 * UpdateHeroHP redraws the bar of the selected slot. Awake must run before the other methods,
 * because they index the cached lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleChangeCharacter : MonoBehaviour
{
    public List<GameObject> Heros;

    List<UISprite> HeadSprite = new List<UISprite>();
    List<UISprite> HPBarSprite = new List<UISprite>();
    List<UISprite> HPBGSprite = new List<UISprite>();
    List<UISprite> DeadSprite = new List<UISprite>();
    List<UILabel> HeroNameLabel = new List<UILabel>();
    //当前被点击的头像
    GameObject m_CurHeroObj;
    Hero m_CurHero; 

    void Awake()
    {
        int counts = Heros.Count;
        for (int i = 0; i < counts; i++)
        {
            // These children are looked up by exact name. If one is missing, FindChild returns
            // null and the GetComponent call throws.
            UISprite head = Heros[i].transform.FindChild("HeadSprite").GetComponent<UISprite>();
            UISprite bar = Heros[i].transform.FindChild("HPBarSprite").GetComponent<UISprite>();
            UISprite bg = Heros[i].transform.FindChild("HPBGSprite").GetComponent<UISprite>();
            UISprite dead = Heros[i].transform.FindChild("DeadSprite").GetComponent<UISprite>();
            UILabel name = Heros[i].transform.FindChild("NameLabel").GetComponent<UILabel>();
            HeadSprite.Add(head);
            HPBarSprite.Add(bar ); 
            HPBGSprite.Add(bg);
            DeadSprite.Add(dead);
            HeroNameLabel.Add(name);
            UIEventListener.Get(Heros[i]).onClick = HeadsClick ;
        }
    }
    public void DataInit()
    {
        //正常流程
        List<Hero> BattleHeroInfo = Player.Instance.BattleSequenceHero;
        int count = BattleHeroInfo.Count;
        int index = 0;
        // The panel always has three slots, so Heros needs at least three entries. Slots past the
        // number of battle heroes are hidden.
        for (int i = 0; i < 3; i++)
        {
            //判断有几个出战英雄
            if (i < count)
            {
                Heros[i].SetActive(true); 
                Hero Head = null;
                // index is shared across slots and incremented before each lookup, so the search
                // of battle positions 1–3 resumes after the last hero found. For example, if
                // positions 1 and 3 are filled, slot 0 gets position 1 and slot 1 gets position 3.
                while (index++ < 3)
                {
                    Head = Player.Instance.GetCurSequenceBattleCharacter(index);
                    if (Head != null)
                    {
                        break;
                    }
                }
                // The JobID text is what HeadsClick and the selection lookup below pass to
                // int.Parse.
                Heros[i].name = Head.JobID.ToString();
                HeadSprite[i].spriteName = CommonMethodMgr.GetHeadSprite(Head.JobID, 1);
                HPBarSprite[i].fillAmount = 1f;
                HPBGSprite[i].color = Color.white;
                DeadSprite[i].enabled = false;
                HeroNameLabel[i].text = Head.RoleProperAttrTable.name;
                // Skills are reset through the BattleSequenceHero entry at the same list index,
                // not through Head.
                BattleHeroInfo[i].HeroSkillMgr.Reset();
            }
            else
            {
                Heros[i].SetActive( false );
            }
        }
        // After a refill, the first slot is the selected one.
        m_CurHeroObj = Heros[0];
        m_CurHero = Player.Instance.GetSpecificHero(int.Parse(m_CurHeroObj.name));
    }
   
    //点击头像切换英雄
    public void HeadsClick(GameObject obj)
    {
        // Clicking the active hero's portrait does nothing while that hero has a scene object.
        if (Player.Instance.CurHero.CatchedGo != null)
        {
            if (Player.Instance.CurHero.JobID == int.Parse(obj.name))
            {
                return;
            }
        }
        // IsChangeHero and ChangeHero are set before the check below, so they stay set even if the
        // switch is refused.
        Player.Instance.IsChangeHero = true;
        int index = int.Parse(obj.name);
        Hero CurHero = Player.Instance.GetSpecificHero(index);
        Player.Instance.ChangeHero = CurHero;
        //判断英雄是否死亡
        if (Player.Instance.CanChangeCharacter(CurHero.CharacterAttribute.AttrMap[5]))
        {
            Singleton<BattleManager>.Instance.ChangeTime++;
            Singleton<BattleManager>.Instance.ChangeHeroRage();
            Messenger.Broadcast(120009u);
            m_CurHeroObj = obj;
            m_CurHero = CurHero;
        }
    } 

    public void UpdateHeroHP(float fillamount)
    {
        // IndexOf returns -1 if the selection is not in Heros, and then nothing is drawn. For
        // example, curHP 450 of maxHP 900 fills the bar to 0.5.
        int index = Heros.IndexOf(m_CurHeroObj);
        if (index >=0 && m_CurHero!=null)
        { 
            int curHP = m_CurHero.CharacterAttribute.GetValue(6);
            int maxHP = m_CurHero.CharacterAttribute.GetValue(11);
            HPBarSprite[index].fillAmount = (float)curHP / (float)maxHP;
        }
    }
     
    /// <summary>
    /// Does the same refill as DataInit, but resets each whole hero and leaves the current
    /// selection unchanged.
    /// </summary>
    public void HerosRest()
    {
        List<Hero> BattleHeroInfo = Player.Instance.BattleSequenceHero;
        int count = BattleHeroInfo.Count;
        int index = 0;
        for (int i = 0; i < 3; i++)
        {
            //判断有几个出战英雄
            if (i < count)
            {
                Heros[i].SetActive(true); 
		        Hero Head = null;
                while (index++ < 3)
                {
                    Head = Player.Instance.GetCurSequenceBattleCharacter(index);
                    if (Head != null)
                    {
                        break;
                    }
                }
                Heros[i].name = Head.JobID.ToString();
                HeadSprite[i].spriteName = CommonMethodMgr.GetHeadSprite(Head.JobID, 1);
                HPBarSprite[i].fillAmount = 1f;
                HPBGSprite[i].color = Color.white;
                DeadSprite[i].enabled = false;
                HeroNameLabel[i].text = Head.RoleProperAttrTable.name;
                Head.Reset();
            }
            else
            {
                Heros[i].SetActive( false );
            }
        }
    }
}
